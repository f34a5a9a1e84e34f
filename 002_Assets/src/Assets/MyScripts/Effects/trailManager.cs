/*
 * Switches a trail's emission on and off from the machine's animation state. Unless _isAlways is
 * set, Start climbs to a parent named model, takes myAnimControl from it and takes machineStatus
 * from the model's grandparent. At place 3 no lookup runs, so Update does nothing.
 */
using UnityEngine;
using System.Collections;
using PigeonCoopToolkit.Effects.Trails;

public class trailManager : MonoBehaviour {

	public SmoothTrail _trail;
	private bool _getPathEnd;
	private GameObject _rootObj;
	private myAnimControl _animSc;
	private machineStatus _status;
	public bool _isAlways;
	public bool _isHidePlayerTrail;

	void Start()
	{
		if(!_isAlways) {
			_getPathEnd = false;
			_rootObj = this.gameObject;
			if(commonVariables._currentPlace != 3) {
				StartCoroutine("getAnimScript");
			}
		}
	}

	void Update()
	{
		if(!_isAlways) {
			if(_animSc != null) {
				// Emission stops when the animation code starts with 0 and boost is off; on the
				// race scene, remote machines also lose it under always-simple unless
				// _isHidePlayerTrail is set.
				if(_animSc.syncAnimCode.Substring(0, 1) == "0" && !_status._animBst) {
					_trail.Emit = false;
				}
				else {
					_trail.Emit = true;
				}

				if(config._gAlwaysSimple && !_isHidePlayerTrail && commonVariables._currentPlace == 1 && !_animSc._isMine) {
					_trail.Emit = false;
				}
			}
		}
	}

	private IEnumerator getAnimScript()
	{
		while(true) {
			if(_rootObj.transform.parent.name == "model") {
				_animSc = _rootObj.transform.parent.GetComponent<myAnimControl>();
				_status = _rootObj.transform.parent.transform.parent.transform.parent.GetComponent<machineStatus>();
				break;
			}
			else {
				_rootObj = _rootObj.transform.parent.gameObject;
			}
			yield return null;
		}
		yield break;
	}
}
