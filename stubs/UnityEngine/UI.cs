// Stand-in for the Unity engine's UI: graphics keep their colour and the targets of their cross-fades.
namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
		/// <summary>The alpha and colour that the last cross-fades aim at.</summary>
		public float crossFadeAlpha = 1;
		public Color crossFadeColor = Color.white;

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { crossFadeAlpha = alpha; }
		public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { crossFadeColor = targetColor; }
		public bool Raycast(Vector2 sp, Camera eventCamera) { return enabled && gameObject.activeInHierarchy; }
	}

	public class Image : Graphic {
		public float fillAmount = 1;
	}

	public class Text : Graphic {
		public string text = "";
		public Font font;
	}
}
