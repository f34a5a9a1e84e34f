/*
 * When light effects are off, halves bloom and cuts lens glare to 90% and flare to 60%, once at
 * startup.
 */
using UnityEngine;
using UnityStandardAssets.CinematicEffects;
using AmplifyBloom;

public class glowManage : MonoBehaviour {

	private AmplifyBloomEffect _bloom;

	void Start ()
	{
		//Lite版の調整
		if(!config._gLightEffects) {
			_bloom = GetComponent<AmplifyBloomEffect>();
			_bloom.OverallIntensity *= 0.5f;
			_bloom.LensGlareInstance.Intensity *= 0.9f;
			_bloom.LensFlareInstance.OverallIntensity *= 0.6f;
		}
	}
}
