/*
 * Enables the minimap camera two seconds into race status 1 with start-UI state 1, and destroys
 * this object at status 4.
 */
using UnityEngine;

public class minimapCam : MonoBehaviour {

	public Camera _thisCam;
	private float _timer;

	void Update()
	{
		if(commonVariables._cv_raceStatus == 1 && commonVariables._raceStartUIstate == 1) {
			if(_timer <= 2) {
				_timer += Time.deltaTime;
				if(_timer > 2) {
					_thisCam.enabled = true;
				}
			}
		}
		else if(commonVariables._cv_raceStatus == 4) {
			Destroy(this.gameObject);
		}
	}
}
