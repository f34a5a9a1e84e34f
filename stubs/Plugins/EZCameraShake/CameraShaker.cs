// Stand-in for EZ Camera Shake's CameraShaker (plain: moves nothing).
using UnityEngine;

namespace EZCameraShake {
	public class CameraShakeInstance {
		public Vector3 PositionInfluence = new Vector3(0.15f, 0.15f, 0.15f);
	}

	public class CameraShaker : MonoBehaviour {
		public static CameraShaker Instance;	// the last awoken shaker (on the main camera)
		void Awake() { Instance = this; }
		void OnDestroy() { if (Instance == this) Instance = null; }
		public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime) { return new CameraShakeInstance(); }
	}
}
