/*
 * Enables SSAO, antialiasing and Beautify at startup from the config flags; SSAO is always on in
 * the mainMenu scene, and nothing here disables them.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.CinematicEffects;

public class imageEffectSwitcher : MonoBehaviour {

	public Antialiasing _antialias;
	public AmbientOcclusion _ssao;
	public BeautifyEffect.Beautify _beautify;

	void Start()
	{
		if(config._gSSAO || Application.loadedLevelName == "mainMenu") {
			_ssao.enabled = true;
		}
		if(config._gAntialias) {
			_antialias.enabled = true;
		}

		if(config._gBaseQuality == 2 && _beautify != null) {
			_beautify.enabled = true;
		}
	}
}
