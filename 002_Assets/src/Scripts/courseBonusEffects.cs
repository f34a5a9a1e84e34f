/*
 * A course trigger that records the effect type and the parent object when a layer 20 collider
 * enters, then applies the effect on the next Update. Type 1 adds half of maximum energy, capped
 * at the maximum, to the shared player parameters or the machine's own status, then flashes the
 * camera.
 */
using UnityEngine;

public class courseBonusEffects : MonoBehaviour {
	public int _type;
	int _startEffect;
	GameObject _player;

	void OnTriggerEnter (Collider Col) {
		//col check
		if (Col.gameObject.layer == 20) {
			_startEffect = _type;
			_player = Col.gameObject.transform.parent.gameObject;
			Debug.Log (_player.name);
		}
	}

	void Update () {
		if (_startEffect > 0) {
			if (_startEffect == 1) {//energy
				_startEffect = 0;
				addEnergy ();
			}
		}
	}

	void addEnergy () {
		if (_player.GetComponent<statusManagement> ()._isMine) {
			playerParameter._currentEnergy += playerParameter._maxEnergy * 0.5f;
			if (playerParameter._currentEnergy > playerParameter._maxEnergy) {
				playerParameter._currentEnergy = playerParameter._maxEnergy;
			}
		} else {
			machineStatus _m = _player.GetComponent<machineStatus> ();
			_m._currentEnergy += _m._maxEnergy * 0.5f;
			if (_m._currentEnergy > _m._maxEnergy) {
				_m._currentEnergy = _m._maxEnergy;
			}
		}

		//---effect---
		Debug.Log ("#ADD EN");
		camFlash._flashSw = true;

	}
}
