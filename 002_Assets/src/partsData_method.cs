/*
 * Runtime behaviour for each part. Start launches setMouse for emitter or fire-point parts when
 * _currentPlace is 1, and Update mirrors _partsCollisionEnable onto _hitCol every frame. The
 * remaining methods switch preview outlines and the guideMarkerManager components found under the
 * part.
 */
using UnityEngine;
using System.Collections;

public partial class partsData : MonoBehaviour {

	public Vector3 _sumbPos;
	// Use this for initialization
	void Start () {

		if ( _includeFirePoint || _isEmitter){

			if(commonVariables._currentPlace == 1){//機体構築時

				StartCoroutine("setMouse");
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(commonVariables._partsCollisionEnable){
			if(_hitCol != null){
				_hitCol.SetActive(true);
			}

		}else{
			if(_hitCol != null){
				_hitCol.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Only emitters act here. The loop climbs one ancestor per frame until one carries
	/// weaponSystem, so the part must sit somewhere below one. Then _miscObj fills the first empty
	/// _mouse slot, or no slot if all are full.
	/// </summary>
	System.Collections.IEnumerator setMouse(){

		if(_isEmitter){

			
			
			GameObject _pr = this.gameObject;

			weaponSystem _w;
			while(true){
				if(_pr.transform.parent.gameObject.GetComponent<weaponSystem>() != null){
					_w = _pr.transform.parent.gameObject.GetComponent<weaponSystem>();
					break;
				}
				
				_pr = _pr.transform.parent.gameObject;
				yield return null;
			}
			
			for(int a = 0; a < _w._mouse.Length; a++){
				if(_w._mouse[a] == null){
					_w._mouse[a] = _miscObj.transform;
					break;
				}
			}

			// Fire-point placement waits until _fleezeControl returns to 0.
			while(true){
				if(commonVariables._fleezeControl == 0){
					break;
				}
				yield return null;
			}

			_miscObj.GetComponent<moveMouse>().setFireMousePos();
		}

		yield return null;
	}

	
	public void outlineCtrl(bool _sw){

		// Outlines keep their current state while two or more collider overlaps are counted.
		if(commonVariables._partsCollisionError >= 2){
			return;
		}

		for (int a = 0; a < _outlines.Length; a++){
			_outlines[a].SetActive(_sw);
		}
	}

	public void releaseAllMarker(){

		guideMarkerManager[] _p = transform.GetComponentsInChildren<guideMarkerManager>();
		for(int a = 0; a < _p.Length;a++){
			_p[a]._markerVisible = false;
		}


	}
	public void enabledAllMarker(){
		
		guideMarkerManager[] _p = transform.GetComponentsInChildren<guideMarkerManager>();
		for(int a = 0; a < _p.Length;a++){
			if(!_p[a]._markerVisible){
				_p[a]._markerEnable = true;
			}
		}
		
	}

	public void hideAllMarker(){
		
		guideMarkerManager[] _p = transform.GetComponentsInChildren<guideMarkerManager>();
		for(int a = 0; a < _p.Length;a++){

			_p[a]._markerVisible = true;

		}
		
	}
}
