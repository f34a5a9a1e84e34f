/*
 * Waits until no build refresh is pending, then parents this object to the _miscObj of the part
 * under _obj with the highest _selfHierarchy and zeroes its local pose. The scan yields once per
 * part, so it spans several frames.
 */
using UnityEngine;
using System.Collections;

public class moveMouse : MonoBehaviour {
	public GameObject _obj;
	public void setFireMousePos() {
		StartCoroutine(sfmp());
	}
	IEnumerator sfmp() {
		while (commonVariables._buildRefreshing > 0) {
			yield return null;
		}
		partsData _target = null;
		int _hie = 0;
		partsData[] _allData = _obj.GetComponentsInChildren<partsData>();
		foreach (partsData pd in _allData) {
			// Because _hie starts at 0 and the test is strict, parts at hierarchy 0 or below are
			// never picked, and ties keep the first part found.
			if (pd._selfHierarchy > _hie && pd._miscObj != null) {
				_hie = pd._selfHierarchy;
				_target = pd;
			}
			yield return null;
		}
		yield return null;
		if (_target != null) {
			transform.parent = _target._miscObj.transform;
			yield return null;
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
		}
		yield break;
	}
}
