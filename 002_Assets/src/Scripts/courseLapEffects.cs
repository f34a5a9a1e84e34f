/*
 * Shows one of two course effect objects by lap parity during the race, and turns both on in the
 * result phase (status 4).
 */
using UnityEngine;

public class courseLapEffects : MonoBehaviour {
	public int _type;
	public GameObject[] _effectObj;
	int _lastLap = 1;

	void Update () {
		if (_type == 0 && commonVariables._cv_raceStatus >= 2 && commonVariables._cv_raceStatus != 4) {
			// The effects switch only when the lap changes: even laps show element 1 and odd laps
			// show element 0.
			if (_lastLap != commonVariables._currentLap) {
				_lastLap = commonVariables._currentLap;
				if (commonVariables._currentLap % 2 == 0) {
					_effectObj [0].SetActive (false);
					_effectObj [1].SetActive (true);
				} else {
					_effectObj [0].SetActive (true);
					_effectObj [1].SetActive (false);
				}
			}
		} else if (commonVariables._cv_raceStatus == 4) {
			_effectObj [0].SetActive (true);
			_effectObj [1].SetActive (true);
		}
	}
}
