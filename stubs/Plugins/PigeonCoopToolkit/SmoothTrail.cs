// Stand-in for PigeonCoopToolkit's SmoothTrail (plain: keeps the emit flag and trail colours the scripts set).
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails {
	[System.Serializable]
	public class PCTrailRendererData {
		public Color SimpleColorOverLifeStart = Color.white;
		public Color SimpleColorOverLifeEnd = Color.white;
	}
	public class SmoothTrail : MonoBehaviour {
		public PCTrailRendererData TrailData = new PCTrailRendererData();
		public bool Emit = true;
	}
}
