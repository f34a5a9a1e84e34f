/*
 * Effect component that follows an optional parent transform, scales its sound by the SE volume
 * setting and triggers a mesh explosion three frames after Start. When _useAddForce is set,
 * getMachines tests the local player and other players against _bombRadius, one per frame, then
 * sets _getComp. The next FixedUpdate damps each hit machine's velocities once and clears the
 * flag. With neither add force nor a parent, the component removes itself.
 */
using UnityEngine;
using System.Collections;

public class bombSystem : MonoBehaviour {

	public MeshExploder _meshExp;
	public bool _useAddForce;
	public float _bombForce;
	public float _bombRadius;
	public Transform _parentTransform;
	public AudioSource _sound;

	bool _getComp;
	GameObject[] _insideRadiusObj;

	// Use this for initialization
	void Start () {

		if(_sound!=null){
			// A setting of 5 gives volume 0.5.
			_sound.volume=config._sSEvol*0.1f;
		}


		if(_meshExp!=null){
			StartCoroutine(explodeDelay());
		}

		if(_useAddForce){
			StartCoroutine(getMachines());
		}else{

			if(_parentTransform!=null){
				
			}else{
				// Destroy(this) removes only this component, not its GameObject.
				Destroy(this);
			}
		}
	}

	IEnumerator getMachines(){
		//未接続でも初めからとっておく
		GameObject[] _machines=new GameObject[commonVariables._otherPlayers.Length+1];
		// Parallel to _machines, index for index; entries outside the radius stay null.
		_insideRadiusObj=new GameObject[_machines.Length];

		_machines[0]=commonVariables._myPlayer;
		commonVariables._otherPlayers.CopyTo(_machines, 1);

		for(int i=0;i<_machines.Length;i++){
			// Yielding first means each machine is measured one frame after the previous one.
			yield return null;
			if(_machines[i]!=null){
				float _dist=Vector3.Distance(_machines[i].transform.position,this.transform.position);
				if(_dist<=_bombRadius){
					_insideRadiusObj[i]=_machines[i];
				}
			}
		}
		_getComp=true;

	}

	IEnumerator explodeDelay(){
		yield return null;
		yield return null;
		yield return null;
		_meshExp.Explode(null);
	}
	
	// Update is called once per frame
	void Update () {

		if(_parentTransform!=null){
			this.transform.position=_parentTransform.position;
			this.transform.rotation=_parentTransform.rotation;
			
		}

	}

	void FixedUpdate(){
		//ビクビクする系の力
		if(_getComp){
			for(int i=0;i<_insideRadiusObj.Length;i++){
				if(_insideRadiusObj[i]!=null){
					Rigidbody _rigd=_insideRadiusObj[i].GetComponent<Rigidbody>();
					// A _bombForce of 0.2 multiplies velocity by 0.8.
					_rigd.velocity*=1-_bombForce;
					_rigd.angularVelocity*=1-_bombForce;
				}
			}
			// Clearing the flag makes the damping a single physics step.
			_getComp=false;
		}
	}
}
