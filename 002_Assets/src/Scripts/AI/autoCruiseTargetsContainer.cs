/*
 * Copies every descendant transform into _cruiseTargets over several frames, skipping index 0,
 * which GetComponentsInChildren returns as this object's own transform.
 */
using UnityEngine;

public class autoCruiseTargetsContainer : MonoBehaviour {
	public Transform[] _cruiseTargets;

	// Use this for initialization
	void Start () {
		StartCoroutine (getPoints ());

	}

	System.Collections.IEnumerator getPoints () {
		Transform[] _points = gameObject.transform.GetComponentsInChildren<Transform> ();
		yield return null;
		_cruiseTargets = new Transform[_points.Length - 1];
		for (int i = 1; i < _points.Length; i++) {
			_cruiseTargets [i - 1] = _points [i];
			yield return null;
		}

	}
}
