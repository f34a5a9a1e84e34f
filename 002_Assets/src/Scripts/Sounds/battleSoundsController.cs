/*
 * Holds the battle audio sources and scales several of their volumes from config._sSEvol at Start.
 * setWepSe picks a weapon clip by weapon type and power and assigns it to the left or right weapon
 * source without playing it.
 */
using UnityEngine;

public class battleSoundsController : MonoBehaviour {
	public AudioSource _cuizeSnd;
	public AudioSource _brakeSnd;
	public AudioSource _bstStart;
	public AudioSource _bstLoop;
	public AudioSource _sbstSnd;
	public AudioSource _damage;
	public AudioSource _damageLarge;
	public AudioSource _breakSnd;
	public AudioSource _corneringSnd;
	[Space (15)]
	public AudioSource _wepLeft;
	public AudioSource _wepRight;
	public AudioSource _assist01;
	public AudioSource _assist02;
	public AudioSource _assist03;

	void Start () {
		// The setting is scaled by 0.1, so 10 gives volume 1.0 and 5 gives 0.5; _cuizeSnd,
		// _brakeSnd, _bstLoop and _corneringSnd keep their inspector volumes.
		_sbstSnd.volume = config._sSEvol * 0.1f;
		_damage.volume = config._sSEvol * 0.1f;
		_damageLarge.volume = config._sSEvol * 0.1f;
		_breakSnd.volume = config._sSEvol * 0.1f;
		_bstStart.volume = config._sSEvol * 0.1f;
		_wepLeft.volume = config._sSEvol * 0.1f;
		_wepRight.volume = config._sSEvol * 0.1f;

		_assist01.volume = config._sSEvol * 0.1f;
		_assist02.volume = config._sSEvol * 0.1f;
		_assist03.volume = config._sSEvol * 0.1f;
	}

	public void setWepSe (bool isLeft, int pow, int type) {
		AudioClip __currentClip = new AudioClip ();
		// Type 0 picks one of six shot clips by descending power thresholds, e.g. pow 9000 is
		// below 14000 but at least 8000, giving shot_04. Type 1 splits at 6000, and type 2 always
		// uses blade_act.
		if (type == 0) {
			if (pow >= 20000) {
				__currentClip = Resources.Load ("sound/wepse/shot_06") as AudioClip;
			} else if (pow >= 14000) {
				__currentClip = Resources.Load ("sound/wepse/shot_05") as AudioClip;
			} else if (pow >= 8000) {
				__currentClip = Resources.Load ("sound/wepse/shot_04") as AudioClip;
			} else if (pow >= 4000) {
				__currentClip = Resources.Load ("sound/wepse/shot_03") as AudioClip;
			} else if (pow >= 1500) {
				__currentClip = Resources.Load ("sound/wepse/shot_02") as AudioClip;
			} else {
				__currentClip = Resources.Load ("sound/wepse/shot_01") as AudioClip;
			}
		} else if (type == 1) {
			if (pow >= 6000) {
				__currentClip = Resources.Load ("sound/wepse/trap_02") as AudioClip;
			} else {
				__currentClip = Resources.Load ("sound/wepse/trap_01") as AudioClip;
			}
		} else if (type == 2) {
			__currentClip = Resources.Load ("sound/wepse/blade_act") as AudioClip;
		}

		if (isLeft) {
			_wepLeft.clip = __currentClip;
		} else {
			_wepRight.clip = __currentClip;
		}
	}
}
