// Stand-in for the Amplify Bloom and Amplify Motion effects (plain: keep the intensities the scripts set).
using UnityEngine;

namespace AmplifyBloom {
	[System.Serializable] public class AmplifyGlare { public float Intensity = 0.17f; }
	[System.Serializable] public class AmplifyLensFlare { public float OverallIntensity = 1f; }
	public class AmplifyBloomEffect : MonoBehaviour {
		public float OverallIntensity = 0.8f;
		public AmplifyGlare LensGlareInstance = new AmplifyGlare();
		public AmplifyLensFlare LensFlareInstance = new AmplifyLensFlare();
	}
}

public class AmplifyMotionEffect : MonoBehaviour { public float MotionScale = 3f; }
