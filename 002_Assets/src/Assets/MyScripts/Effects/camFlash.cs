/*
 * Drives camera effects from static switches that other code sets: a brief flash object, glitch
 * noise, grayscale and a one-shot camera shake. Update clears each switch after acting on it, so
 * whichever instance handles a shared switch first consumes it. Noise levels follow the shared jkr
 * state and override flags.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using VideoGlitches;

public class camFlash : MonoBehaviour {

	public bool _isMain;
	public static bool _flashSw;
	public static bool _noiseSw;
	public static bool _grayOff;
	public GameObject _flashObject;
	private float _timer;
	public VideoGlitchShift _noiseEff01;	//ノイズ用
	public VideoGlitchNoiseDigital _noiseEff02;	//ノイズ用
	public Grayscale _gray;	//白黒用
	private float _timer2;
	private bool _orNoise;
	private float _timer3;
	public static bool _shakeSw;
	public static Vector3 _shakePos;
	public static float _shakeMagnitude;
	private bool _jkrOnce;



	void Start()
	{
		_timer = 0;
		_timer2 = 0;
		_timer3 = 0;
		_orNoise = false;	//オーバーライド時にちらつくか
		if(config._gBaseQuality >= 1) {
			_noiseEff01.enabled = true;
			_noiseEff02.enabled = true;
		}

		if(commonVariables._currentPlace == 1 && _isMain) {
			_gray.enabled = true;
		}
	}

	void Update()
	{
		if(_flashSw && _flashObject != null) {
			_timer += Time.deltaTime;
			_flashObject.SetActive(true);
			if(_timer > 0.06f) {
				_timer = 0;
				_flashSw = false;
				_flashObject.SetActive(false);
			}
		}

		if(commonVariables._jkrState == 0) {
			if(_noiseSw) {
				_timer3 += Time.deltaTime;
				_noiseEff01.amount = 10;
				_noiseEff02.amount = 10;
				if(_timer3 > 0.3f) {
					_noiseSw = false;
					_timer3 = 0;
				}
			}
			else {
				// While override flicker is active, the amounts are left to the block below
				// instead of being zeroed.
				if(!_orNoise) {
					_timer3 = 0;
					_noiseEff01.amount = 0;
					_noiseEff02.amount = 0;
				}
			}

			//オーバーライド時のちらつき
			if(commonVariables._preOverride || commonVariables._enabledOverride) {
				_orNoise = true;
			}
			else {
				_orNoise = false;
				_timer2 = 0;
			}
			// This block runs after the _noiseSw one, so its amounts replace the 10 in the same
			// frame: 50 for the first 0.8 s, then 0.3 until the override ends.
			if(_orNoise) {
				_timer2 += Time.deltaTime;
				if(_timer2 < 0.8f) {
					_noiseEff01.amount = 50;
					_noiseEff02.amount = 50;
				}
				else {
					_noiseEff01.amount = 0.3f;
					_noiseEff02.amount = 0.3f;
				}
			}
		}	
		else if(commonVariables._jkrState == 1) {
			if(!_jkrOnce) {
				_jkrOnce = true;
				StartCoroutine(jkrEffects());
			}
		}
		else if(commonVariables._jkrState == 2) {
			_jkrOnce = false;
		}

		//カメラシェイク発生
		if(_shakeSw) {
			// No fade-in and a 1.5 s fade-out; _shakePos scales how far the camera position moves.
			EZCameraShake.CameraShakeInstance aa = EZCameraShake.CameraShaker.Instance.ShakeOnce(_shakeMagnitude, 2.5f, 0, 1.5f);
			aa.PositionInfluence = _shakePos;
			_shakeSw = false;
		}

		//白黒演出終わり
		if(_grayOff && _isMain) {
			_gray.enabled = false;
			_grayOff = false;
		}
	}

	/// <summary>
	/// Grayscale toggles at 0 s and 0.2 s, ending in its starting state; noise is 0.2 until 1.0 s,
	/// 50 until 2.0 s, then 0.4. _jkrOnce allows one run until the jkr state passes through 2.
	/// </summary>
	private IEnumerator jkrEffects()
	{
		_noiseEff01.amount = 0.2f;
		_noiseEff02.amount = 0.2f;
		for(int i=0; i<2; i++) {
			if(_gray != null) {
				_gray.enabled = !_gray.enabled;
			}
			yield return new WaitForSeconds(0.2f);
		}

		yield return new WaitForSeconds(0.6f);
		_noiseEff01.amount = 50;
		_noiseEff02.amount = 50;

		yield return new WaitForSeconds(1);
		_noiseEff01.amount = 0.4f;
		_noiseEff02.amount = 0.4f;
	}
}
