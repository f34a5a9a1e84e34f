// Stand-in for EZ Camera Shake's CameraShaker (plain: keeps the shakes started, moves nothing).
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake {
	public class CameraShakeInstance {
		public float Magnitude, Roughness, FadeInDuration, FadeOutDuration;
		public Vector3 PositionInfluence = new Vector3(0.15f, 0.15f, 0.15f);
		public Vector3 RotationInfluence = new Vector3(1f, 1f, 1f);
	}

	public class CameraShaker : MonoBehaviour {
		public static CameraShaker Instance;	// the last awoken shaker (on the main camera)
		public List<CameraShakeInstance> ShakeInstances = new List<CameraShakeInstance>();
		void Awake() { Instance = this; }
		void OnDestroy() { if (Instance == this) Instance = null; }
		public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime) {
			CameraShakeInstance s = new CameraShakeInstance { Magnitude = magnitude, Roughness = roughness, FadeInDuration = fadeInTime, FadeOutDuration = fadeOutTime };
			ShakeInstances.Add(s);
			return s;
		}
	}
}
