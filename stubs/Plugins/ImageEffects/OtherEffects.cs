// Stand-in for the Beautify, Candela SSRR and Video Glitches camera effects (plain: keep the flags and amounts the scripts set).
using UnityEngine;

namespace BeautifyEffect {
	public class Beautify : MonoBehaviour {}
}

public class CandelaSSRRV3 : MonoBehaviour {}

namespace VideoGlitches {
	public class VideoGlitchShift : MonoBehaviour { public float amount = 1f; }
	public class VideoGlitchNoiseDigital : MonoBehaviour { public float amount = 1f; }
}
