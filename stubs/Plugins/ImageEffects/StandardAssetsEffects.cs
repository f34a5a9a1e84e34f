// Stand-in for Unity's Standard Assets image effects and Cinematic Image Effects (plain: keep the settings the scripts set).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	public class MotionBlur : MonoBehaviour { public float blurAmount = 0.8f; }
	public class Antialiasing : MonoBehaviour {}
	public class Grayscale : MonoBehaviour {}
}

namespace UnityStandardAssets.CinematicEffects {
	public class AmbientOcclusion : MonoBehaviour {}

	public class DepthOfField : MonoBehaviour {
		public struct FocusSettings { public float focusPlane; public float nearBlurRadius; public float farBlurRadius; }
		public FocusSettings focus = new FocusSettings { focusPlane = 2f, nearBlurRadius = 20f, farBlurRadius = 20f };
	}

	public class TonemappingColorGrading : MonoBehaviour {
		public struct EyeAdaptationSettings { public float middleGrey, min, max, speed; }
		public struct BasicsSettings { public float saturation, value, contrast, gain, gamma; }
		public struct ColorGradingSettings { public BasicsSettings basics; }
		public EyeAdaptationSettings eyeAdaptation = new EyeAdaptationSettings { middleGrey = 0.15f, min = -3f, max = 3f, speed = 1.5f };
		public ColorGradingSettings colorGrading = new ColorGradingSettings { basics = new BasicsSettings { saturation = 1f, value = 1f, contrast = 1f, gain = 0f, gamma = 0f } };
	}
}
