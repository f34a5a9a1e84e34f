/*
 * Drives a camera rig. The field of view widens while forced zoom or boost is active and eases
 * back otherwise, and the camSwitch button cycles the pivot through four mount positions. In the
 * first two positions the pivot bobs and sways from _status._xAxisDelay. Post effects and far clip
 * are set once at Start from config and the quality level, with blur on the main camera delayed
 * ten seconds. When health reaches zero without override, the main camera is swapped for
 * breakCamera once, and swapped back when that clears.
 */
using UnityEngine;

public class cameraActionControl : MonoBehaviour {
	public bool _isMain;
	public GameObject pivotObj;
	public Camera mainCam;
	const float _defaultZoom = 75.0f;
	const float _maxZoom = 105.0f;
	float _currentZoom;

	bool _breakEffectsOnce;
	public machineStatus _status;

	float _imaginaryHeightTarget;

	public GameObject backCamera;
	public GameObject breakCamera;
	public AmplifyMotionEffect myMblr;
	public UnityStandardAssets.ImageEffects.MotionBlur myMblr2;
	public UnityStandardAssets.ImageEffects.Antialiasing _antialiasing;
	public UnityStandardAssets.CinematicEffects.AmbientOcclusion _ssao;
	public GameObject _sharpCam;
	public CandelaSSRRV3 _ssrr;

	public static bool _forceCameraZoom = false;

	//---cameras---

	public Transform[] _parents;
	/// <summary>
	/// _parents, _localPositions, _localRots and _camNearClippings are indexed together by
	/// config._cameraPositionType, so each needs entries for indices 0 to 3.
	/// </summary>
	public Vector3[] _localPositions;
	public Vector3[] _localRots;
	public float[] _camNearClippings;

	void Start(){
		_currentZoom = _defaultZoom;
		_imaginaryHeightTarget = 0.05f;

		effectInit ();

		if (_isMain) {
			switchCam ();

		}
	}

	float _lockTimer;
	void Update () {
		if (_forceCameraZoom) {
			if (_currentZoom < _maxZoom) {
				// Zoom rises at 80 degrees per second when forced and 8 when boosting, and falls
				// at 30 otherwise, between 75 and 105.
				_currentZoom += Time.deltaTime * 80.0f;
			}
		} else if (commonVariables._enabledBst) {
			if (_currentZoom < _maxZoom) {
				_currentZoom += Time.deltaTime * 8.0f;
			}
		} else {
			if (_currentZoom > _defaultZoom) {
				_currentZoom -= Time.deltaTime * 30.0f;
			}
		}
		mainCam.fieldOfView = _currentZoom;



		_lockTimer += Time.deltaTime;
		// _lockTimer allows at most one switch per 0.5 s; it keeps growing between presses.
		if ((cInput.GetButtonDown ("camSwitch")) && _isMain && _lockTimer > 0.5f) {
			_lockTimer = 0.0f;
			config._cameraPositionType ++;
			if (config._cameraPositionType == 4) {
				config._cameraPositionType = 0;
			}

			switchCam ();

		}

		if (config._cameraPositionType <= 1 && _isMain) {
			// __y is how far the pivot sits below its rest height; each frame it moves 0.6 ×
			// deltaTime of the gap toward _imaginaryHeightTarget. E.g. __y 0, target 0.05,
			// deltaTime 0.02 gives __current 0.0006, so the pivot drops to rest − 0.0006.
			float __y = _localPositions [config._cameraPositionType].y - pivotObj.transform.localPosition.y;
			float __current = (_imaginaryHeightTarget - __y) * Time.deltaTime * 0.6f;
			__current += __y;

			// Flipping the target once __y passes ±0.045 keeps the pivot bobbing between roughly
			// those offsets.
			if (__y < -0.045f) {
				_imaginaryHeightTarget = 0.05f;
			} else if (__y > 0.045f) {
				_imaginaryHeightTarget = -0.05f;
			}

			// An _xAxisDelay of 1 yaws the pivot −16 degrees and shifts it 0.3 along local x.
			pivotObj.transform.localRotation = Quaternion.Euler (pivotObj.transform.localEulerAngles.x, _status._xAxisDelay * -16.0f, pivotObj.transform.localEulerAngles.z);
			pivotObj.transform.localPosition = new Vector3 (_status._xAxisDelay * 0.3f, _localPositions [config._cameraPositionType].y - __current, _localPositions [config._cameraPositionType].z);

		}



		if (_isMain) {
			forcefeedbackManage._pow = Mathf.Abs (_status._xAxisDelay) * 0.15f;
		}

		//---die処理---
		if (playerParameter._currentHealth <= 0 && !commonVariables._enabledOverride) {
			// _breakEffectsOnce makes the swap run once per death; the else branch restores the
			// main camera when health returns or override is on.
			if (!_breakEffectsOnce) {
				_breakEffectsOnce = true;
				mainCam.gameObject.SetActive (false);
				breakCamera.SetActive (true);
				camFlash._flashSw = true;
				camFlash._noiseSw = true;

			}
		} else {
			if (_breakEffectsOnce) {
				_breakEffectsOnce = false;
				breakCamera.SetActive (false);
				mainCam.gameObject.SetActive (true);

			}
		}
	}



	/// <summary>
	/// Re-parents the pivot to the current mount and resets its pose, scale and near clip; Update's
	/// bobbing works relative to the same _localPositions entry.
	/// </summary>
	void switchCam () {
		//---位置をリセットしてペアレント変更---
		pivotObj.transform.parent = _parents [config._cameraPositionType].transform;
		pivotObj.transform.localPosition = _localPositions [config._cameraPositionType];
		pivotObj.transform.localRotation = Quaternion.Euler (_localRots [config._cameraPositionType]);
		pivotObj.transform.localScale = new Vector3 (1, 1, 1);
		mainCam.nearClipPlane = _camNearClippings [config._cameraPositionType];



	}

	void effectInit () {
		if (_isMain) {
			// Non-main cameras enable motion blur type 1 at once; the main camera waits in
			// delayBlurInit.
			StartCoroutine ("delayBlurInit");

		} else {
			if (config._gMotionBlur == 1) {
				myMblr2.enabled = true;
			}
		}

		if (config._gSSAO) {
			_ssao.enabled = true;
		}

		if (config._gSSRR) {
			_ssrr.enabled = true;
		}

		if (config._gAntialias) {
			_antialiasing.enabled = true;
		}


		// Far clip grows with quality level: 2600 at level 2, 1800 at level 1, 1000 at any other
		// level.
		if (QualitySettings.GetQualityLevel () == 2) {
			mainCam.farClipPlane = 2600.0f;

		} else if (QualitySettings.GetQualityLevel () == 1) {
			mainCam.farClipPlane = 1800.0f;

		} else {
			mainCam.farClipPlane = 1000.0f;

		}




	}

	/// <summary>
	/// _gMotionBlur 1 selects the standard-assets blur and 2 the Amplify one; other values leave
	/// both off.
	/// </summary>
	System.Collections.IEnumerator delayBlurInit () {
		yield return new WaitForSeconds (10.0f);

		if (config._gMotionBlur == 1) {
			myMblr2.enabled = true;
		}

		if (config._gMotionBlur == 2) {
			myMblr.enabled = true;
		}


	}
}
