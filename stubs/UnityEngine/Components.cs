// Stand-in for the Unity engine: components and assets that only hold their values. Nothing is drawn
// or heard: each sound prints one line with its clip's name and volume.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine {
	public class AudioClip : Object {
		public float length;
	}

	public class Font : Object { }

	public class Material : Object {
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		float endTime;
		public bool isPlaying { get { return Time.realtimeSinceStartup < endTime; } }

		public void Play() {
			endTime = clip == null ? 0 : Time.realtimeSinceStartup + clip.length;
			Print(clip, volume);
		}
		public void Stop() { endTime = 0; }
		public void PlayOneShot(AudioClip shot, float volumeScale) { Print(shot, volumeScale); }
		static void Print(AudioClip shot, float v) { Console.WriteLine("[sound] " + (shot == null ? "none" : shot.name) + " " + v.ToString("0.##")); }
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class Animator : Behaviour {
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
	}

	public class Renderer : Component {
		public Material material = new Material();
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class LineRenderer : Renderer { }

	/// <summary>Keeps its destination, speed, stopped state and path; it finds no path.</summary>
	public class NavMeshAgent : Behaviour {
		public Vector3 destination;
		public float speed;
		public bool isStopped;
		public NavMeshPath path = new NavMeshPath();
		public void Stop() { isStopped = true; }
		public void Resume() { isStopped = false; }
	}

	public class NavMeshPath { }

	/// <summary>The public fields of a [Serializable] class as JSON; bad JSON throws ArgumentException, as in Unity.</summary>
	public static class JsonUtility {
		static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
		public static T FromJson<T>(string json) {
			try { return JsonSerializer.Deserialize<T>(json, options); }
			catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public abstract class PropertyAttribute : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public RequireComponent(Type requiredComponent) { }
	}
}
