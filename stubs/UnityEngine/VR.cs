// Stand-in for the Unity engine's VR and social platform parts, and for the Oculus utilities'
// OVRManager: calls print a line, since there is no headset or launcher.
using System;

namespace UnityEngine.VR {
	public static class VRSettings {
		public static float renderScale = 1;
	}

	public static class InputTracking {
		public static void Recenter() { Console.WriteLine("[vr] Recenter"); }
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface IAchievementDescription { }
}

namespace UnityEngine.SocialPlatforms.GameCenter {
	public class GameCenterPlatform { }
}

namespace UnityEngine.SocialPlatforms.Impl {
	public class AchievementDescription { }
}

public class OVRManager : UnityEngine.MonoBehaviour {
	public static OVRManager instance;
	void Awake() { instance = this; }
	public void ReturnToLauncher() { Console.WriteLine("[ovr] ReturnToLauncher"); }
	public void ReturnToGlobalMenu() { Console.WriteLine("[ovr] ReturnToGlobalMenu"); }
}
