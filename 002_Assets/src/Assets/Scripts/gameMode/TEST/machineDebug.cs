/*
 * Accumulates frame time and resets it every two seconds, checking the two optional transforms
 * each time it wraps.
 */
using UnityEngine;

public class machineDebug : MonoBehaviour {
	public Transform _showTransform;
	public Transform _showTransform2;
	private float _retryTimer;

	void Update () {
		_retryTimer	+= Time.deltaTime;
		if(_retryTimer > 2f) {
			_retryTimer	= 0f;
			if(_showTransform != null) {
			}
			if(_showTransform2 != null) {
			}
		}

	}
}
