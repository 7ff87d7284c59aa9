// Stand-in for the Unity engine: box colliders as axis-aligned boxes (rotation ignored), raycasts,
// trigger messages, rigidbodies that move their transform, and the camera's rays.
using System;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
		internal bool Live { get { return enabled && !destroyed && !gameObject.prefab && gameObject.activeInHierarchy; } }

		internal bool Overlaps(Collider other) {
			Vector3 a0, a1, b0, b1;
			Bounds(out a0, out a1);
			other.Bounds(out b0, out b1);
			return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override void Bounds(out Vector3 min, out Vector3 max) {
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, s);
			Vector3 half = Vector3.Scale(size, s) * 0.5f;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
			min = c - half;
			max = c + half;
		}
	}

	public class Rigidbody : Component {
		public Vector3 position { get { return transform.position; } }

		/// <summary>Moves the body unless the move would push it into a solid (non-trigger) collider.</summary>
		public void MovePosition(Vector3 target) {
			// The move happens at once and is undone on any solid overlap; Unity applies
			// MovePosition during the next physics step.
			Vector3 from = transform.position;
			transform.position = target;
			Collider own = GetComponent<Collider>();
			if (own != null && own.Live && Physics.Colliders().Any(c => c.gameObject != gameObject && !c.isTrigger && !own.isTrigger && own.Overlaps(c)))
				transform.position = from;
		}

		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
		public float distance;
	}

	public static class LayerMask {
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Floor", "Door", "Stage" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
		public static int GetMask(params string[] layerNames) { return layerNames.Sum(n => 1 << NameToLayer(n)); }
	}

	public static class Physics {
		internal static Collider[] Colliders() {
			return StandIn.Live().SelectMany(g => g.components).OfType<Collider>().Where(c => c.Live).ToArray();
		}

		/// <summary>
		/// The mask -1 also hits objects on the Ignore Raycast layer, which Unity's default mask
		/// for this overload leaves out.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, -1); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		/// <summary>The nearest collider on the mask that the ray enters within maxDistance; one that
		/// holds the ray's origin is not hit, as in Unity.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Colliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 min, max;
				c.Bounds(out min, out max);
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
					float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
					float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
					if (d == 0) { if (o < lo || o > hi) exit = float.NegativeInfinity; continue; }
					float t0 = (lo - o) / d, t1 = (hi - o) / d;
					enter = Math.Max(enter, Math.Min(t0, t1));
					exit = Math.Min(exit, Math.Max(t0, t1));
				}
				if (enter >= 0 && enter <= exit && enter <= maxDistance && enter < hitInfo.distance)
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * enter, collider = c, distance = enter };
			}
			return hitInfo.collider != null;
		}

		/// <summary>OnTriggerStay to both objects of every overlapping pair where one collider is a
		/// trigger and one of the two objects has a Rigidbody.</summary>
		internal static void SendTriggers() {
			// Only OnTriggerStay is sent in this stub; Unity also sends OnTriggerEnter and
			// OnTriggerExit.
			Collider[] all = Colliders();
			for (int i = 0; i < all.Length; i++) {
				for (int j = i + 1; j < all.Length; j++) {
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
					if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
					if (!a.Live || !b.Live || !a.Overlaps(b)) continue;
					StandIn.Send(a.gameObject, "OnTriggerStay", b);
					StandIn.Send(b.gameObject, "OnTriggerStay", a);
				}
			}
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		public Ray ScreenPointToRay(Vector3 pos) {
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
			float x = (2 * pos.x / Screen.width - 1) * tan * Screen.width / Screen.height;
			float y = (2 * pos.y / Screen.height - 1) * tan;
			// The ray starts at the camera's position, where Unity starts it on the near clip
			// plane.
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}
	}
}
