// Stand-in for the Unity engine: objects, components and the transform hierarchy. Nothing is drawn;
// the scene is the list StandIn.objects, and messages are sent by StandIn (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>An active copy of a GameObject, children and component field values included.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject passes this cast; Unity also takes a component and returns its
			// counterpart on the copy.
			GameObject copy = GameObject.Copy((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			StandIn.AwakeTree(copy);
			return copy;
		}

		/// <summary>Destroys a GameObject, its scripts told by OnDestroy.</summary>
		public static void Destroy(Object obj) {
			// Destruction is immediate here and needs a GameObject; Unity waits for the end of the
			// frame and can remove a single component.
			GameObject go = (GameObject)obj;
			StandIn.Send(go, "OnDestroy");
			go.MarkDestroyed();
			go.transform.SetParent(null);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static Object[] FindObjectsOfType(Type type) {
			return StandIn.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.Where(c => type.IsInstanceOfType(c)).ToArray<Object>();
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool kept, prefab, active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		/// <summary>Made with RectTransform among the types, the object gets a RectTransform, as a UI object.</summary>
		public GameObject(string name, params Type[] types) {
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.go = this;
			components.Add(transform);
			StandIn.objects.Add(this);
			foreach (Type t in types) if (t != typeof(RectTransform)) AddComponent(t);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			active = value;
			if (value) StandIn.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (!StandIn.loading && !prefab && activeInHierarchy) StandIn.Awake(c);
			return c;
		}

		public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		/// <summary>
		/// Inactive children are searched too, whereas Unity's GetComponentInChildren skips
		/// inactive objects by default.
		/// </summary>
		public T GetComponentInChildren<T>() {
			T found = GetComponent<T>();
			foreach (Transform child in transform.children) {
				if (found != null) break;
				found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		/// <summary>
		/// Only a whole name matches in this stub; Unity's Find also accepts a path such as
		/// Parent/Child.
		/// </summary>
		public static GameObject Find(string name) { return StandIn.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// An undefined tag just finds nothing here, while Unity throws for a tag not in its tag
		/// list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return StandIn.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		/// <summary>Calls the method of that name, public or not, on every script of this object.</summary>
		public void SendMessage(string methodName) { StandIn.Send(this, methodName); }

		internal void MarkDestroyed() {
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform child in transform.children) child.gameObject.MarkDestroyed();
		}

		internal static GameObject Copy(GameObject source, Transform parent) {
			GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			copy.prefab = true; // no Awake until the whole copy is made
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component n = copy.AddComponent(c.GetType());
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue(c);
						// Values are copied as they stand, so a reference into the source
						// hierarchy keeps pointing at the source, whereas Unity retargets it to
						// the copy; a Material alone is replaced by a new one with the same
						// colour.
						f.SetValue(n, v is Material ? new Material { color = ((Material)v).color } : v);
					}
				}
			}
			foreach (Transform child in source.transform.children.ToArray()) Copy(child.gameObject, copy.transform);
			copy.prefab = false;
			return copy;
		}
	}

	public class Component : Object {
		internal GameObject go;
		internal bool awoken, started;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) { return StandIn.StartCoroutine(this, routine); }
		public void Invoke(string methodName, float time) { StandIn.Invoke(this, methodName, time); }
	}

	public sealed class Coroutine { }

	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } }
		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 position {
			get {
				Transform p = parentTransform;
				return p == null ? localPosition : p.position + p.rotation * Vector3.Scale(p.lossyScale, localPosition);
			}
			set {
				Transform p = parentTransform;
				if (p == null) { localPosition = value; return; }
				Vector3 v = Quaternion.Inverse(p.rotation) * (value - p.position), s = p.lossyScale;
				localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
			}
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>Keeps the world position and rotation, as Unity does by default.</summary>
		public void SetParent(Transform newParent) {
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			position = p;
			rotation = r;
		}

		public Transform FindChild(string childName) { return children.FirstOrDefault(c => c.name == childName); }

		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public class RectTransform : Transform { }
}
