/*
 * Turns a machine's mesh into a wireframe once its health drops to zero, and swaps it for a
 * replacement object when it is far from the player. Start finds the machine's machineStatus by
 * climbing the hierarchy. While the race status is neither 0 nor 4, Update watches that status's
 * health and distance each frame. When the status is 0 or 4, it restores the normal look once,
 * after waypoints have loaded. setWireframe saves the current materials in _defaultMaterials so
 * that revival can put them back.
 */
using UnityEngine;
using System.Collections;

public class breakWireframe : MonoBehaviour {

	private GameObject _rootObj;
	private machineStatus _status;
	private float _timer;
	private bool _once;
	private bool _once2;

	public bool _skining;
	public GameObject _obj;
	public Material _wireframeMaterial;
	private SkinnedMeshRenderer _renderer;
	private MeshRenderer _renderer2;
	public Material[] _defaultMaterials = new Material[5];
	public LODGroup _lodGroup;
	public bool _isReplace;
	public GameObject _replaceObj;
	public GameObject _lodObj;


	void Start()
	{
		if(commonVariables._currentPlace == 1) {
			_rootObj = this.gameObject;
			StartCoroutine("getStatusScript");
		}
		else {
			Destroy(this);
		}
	}

	void Update()
	{
		if(_status != null) {
			if(commonVariables._cv_raceStatus != 4 && commonVariables._cv_raceStatus != 0) {
				if(!_once) {
					// Health must stay at or below zero, outside override, for frames totalling
					// more than 0.1 s; _once then blocks repeats until health is positive again.
					if(_status._currentHealth <= 0 && !_status._enabledOverride) {
						_timer += Time.deltaTime;
						if(_timer > 0.1f) {
							_timer = 0;
							_once = true;
							StartCoroutine("setWireframe");
						}
					}
				}
				else {
					if(_status._currentHealth > 0) {
						_once = false;
						if(_skining) {
							_renderer.materials = _defaultMaterials;
						}
						else {
							_renderer2.materials = _defaultMaterials;
						}
					}
				}

				// Online, the local machine is the owned, non-scene Photon view; offline, it is
				// machine number 0.
				bool isLocalPlayer = false;
				if(!PhotonNetwork.offlineMode) {
					if(_status._photonview.isMine && !_status._photonview.isSceneView) {
						isLocalPlayer = true;
					}
				}
				else {
					if(_status._myNumber == 0) {
						isLocalPlayer = true;
					}
				}

				if(commonVariables._cv_raceStatus >= 1) {
					// Remote machines past 100 units, or every remote one under the always-simple
					// setting, hide the mesh and show the replacement object if one is set.
					if((_status._distanceToPlayer > 100 || config._gAlwaysSimple) && !isLocalPlayer) {
						if(_skining) {
							_renderer.enabled = false;
						}
						else {
							_renderer2.enabled = false;
						}

						if(_isReplace) {
							_replaceObj.SetActive(true);
						}
					}
					else {
						if(_skining) {
							_renderer.enabled = true;
						}
						else {
							_renderer2.enabled = true;
						}
						if(_isReplace) {
							_replaceObj.SetActive(false);
						}
					}
				}
			}
			else {
				if(commonVariables._completeWpLoad && !_once2) {
					_once2 = true;
					if(_skining) {
						_renderer.enabled = true;
						// Skips the restore while the first slot is null, as with the five empty
						// default slots before setWireframe has saved anything.
						if(_defaultMaterials[0] != null) {
							_renderer.materials = _defaultMaterials;
						}
					}
					else {
						_renderer2.enabled = true;
						if(_defaultMaterials[0] != null) {
							_renderer2.materials = _defaultMaterials;
						}
					}
					if(_isReplace) {
						_replaceObj.SetActive(false);
					}
				}
			}
		}
	}

	private IEnumerator getStatusScript()
	{
		while(true) {
			// Climbs one parent per frame until the parent is named allUnits, and takes
			// machineStatus from the level above it. The renderer is fetched in the same frame, so
			// Update, which waits for _status, finds it already set.
			if(_rootObj.transform.parent.name == "allUnits") {
				_status = _rootObj.transform.parent.transform.parent.GetComponent<machineStatus>();
				break;
			}
			else {
				_rootObj = _rootObj.transform.parent.gameObject;
			}
			yield return null;
		}

		if(_skining) {
			_renderer = _obj.GetComponent<SkinnedMeshRenderer>();
		}
		else {
			_renderer2 = _obj.GetComponent<MeshRenderer>();
		}
		yield break;
	}

	private IEnumerator setWireframe()
	{
		Material[] wiremat;
		if(_skining) {
			_renderer = _obj.GetComponent<SkinnedMeshRenderer>();
			_defaultMaterials = _renderer.materials;
			wiremat = new Material[_renderer.materials.Length];
			for(int i=0; i<_renderer.materials.Length; i++) {
				// Slots whose material name contains color5 keep their material; every other slot
				// gets the wireframe.
				int color5Index = _renderer.materials[i].name.IndexOf("color5");
				if(color5Index >= 0) {
					wiremat[i] = _renderer.materials[i];
				}
				else {
					wiremat[i] = _wireframeMaterial;
				}
			}
			_renderer.materials = wiremat;
		}
		else {
			_renderer2 = _obj.GetComponent<MeshRenderer>();
			_defaultMaterials = _renderer2.materials;
			wiremat = new Material[_renderer2.materials.Length];
			for(int i=0; i<_renderer2.materials.Length; i++) {
				int color5Index = _renderer2.materials[i].name.IndexOf("color5");
				if(color5Index >= 0) {
					wiremat[i] = _renderer2.materials[i];
				}
				else {
					wiremat[i] = _wireframeMaterial;
				}
			}
			_renderer2.materials = wiremat;
		}
		yield break;
	}
}
