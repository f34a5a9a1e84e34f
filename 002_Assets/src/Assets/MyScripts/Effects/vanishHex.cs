/*
 * Briefly shows a hex hologram at race start, and whenever the static _forceHexEffect is raised.
 * Mesh instances show their renderer for a random time, and camera instances enable their camera.
 * vanishObj handles the timing and re-arming.
 */
using UnityEngine;
using System.Collections;

public class vanishHex : MonoBehaviour {

	private bool _once;
	private float _timer;
	public bool _isCamera;	//カメラの1フレームだけ写る演出の場合
	public GameObject _camObj;	//カメラの場合はここにカメラをセット
	public static bool _forceHexEffect;	//jkr用
	private bool _forceEffOnce;

	void Update()
	{
		//立体ホログラム演出
		if(!_once && commonVariables._cv_raceStatus == 1 && commonVariables._raceStartUIstate != 0) {
			_timer += Time.deltaTime;
			if(_timer > 4.1f) {
				_once = true;
				float rand = Random.Range(0.2f, 1.8f);
				StartCoroutine(vanishObj(rand));
			}

			if(_isCamera) {
				_once = true;
				StartCoroutine(vanishObj(6.5f));
			}
		}

		if(_forceHexEffect && !_forceEffOnce) {
			_forceEffOnce = true;
			if(_isCamera) {
				StartCoroutine(vanishObj(2));
			}
			else {
				float rand = Random.Range(0.1f, 1.5f);
				StartCoroutine(vanishObj(rand));
			}
		}
	}

	private IEnumerator vanishObj(float time)
	{
		if(_isCamera) {
			Camera _camera = _camObj.GetComponent<Camera>();
			_camera.enabled = true;

			yield return new WaitForSeconds(time);
			// Only camera instances clear the shared flag, so mesh instances keep firing until a
			// camera instance does.
			_forceHexEffect = false;
			_forceEffOnce = false;
		}
		else {
			MeshRenderer _mr = this.gameObject.GetComponent<MeshRenderer>();
			_mr.enabled = true;

			yield return new WaitForSeconds(time);
			_mr.enabled = false;
			
			// Shown and hidden time add up to 2.5 s before re-arming, e.g. 1.0 s shown, then 1.5 s
			// waited.
			yield return new WaitForSeconds(2.5f - time);
			_forceEffOnce = false;
		}
	}
}
