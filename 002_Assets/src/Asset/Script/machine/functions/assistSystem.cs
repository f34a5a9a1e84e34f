/*
 * Runs one assist-weapon slot on a racing machine. While the race status is 2 or 3, it counts down
 * a reload timer each frame and reads the slot's remaining uses from the machine's main or sub
 * form. When the slot's button is pressed, it runs the action chosen by _type. initializeAst must
 * run first (Start calls it only when _currentPlace is 1), because it caches the machineStatus,
 * statusManagement and photonSender that later calls use. Spawned projectiles are mirrored to
 * other clients by RPC, and the gravity laser deals its damage in Update while fireGravCannon
 * holds _isRunningLaser true.
 */
using UnityEngine;
using System.Collections;

public class assistSystem : MonoBehaviour {

	#region vars
	//アシストの基本情報
	public string _name;
	public bool _isStackable;
	/// <summary>
	/// Slot number starting at 1: the per-slot arrays use _usingKeyNum-1 and the input button is
	/// "ast"+_usingKeyNum, so slot 2 reads button "ast2" and index 1.
	/// </summary>
	public int _usingKeyNum;
	public int _usableNum;
	public float _reloadTime;
	float _reloadTimer;
	/// <summary>
	/// 0 cannon, 1 auto-drive, 2 self-destruct, 3 gravity laser, 4 mine; any other value does
	/// nothing when pressed.
	/// </summary>
	public int _type;
	/// <summary>
	/// _val01 is the power given to spawned bombs and the per-frame laser damage to breakable
	/// objects; _val02 scales launch impulse; _val03 is auto-drive length in seconds.
	/// </summary>
	public float _val01;
	public float _val02;
	public float _val03;

	//演出用
	public Animator _anim;
	public bool _isMine;
	/// <summary>
	/// Refreshed by Update each frame; aiAssistControl reads the last value Update stored.
	/// </summary>
	int _remaining;
	public ParticleSystem _fireEffects;
	public GameObject _chargeEffects;
	public GameObject _laserEffects;
	public string _bulletName;
	public GameObject _fireMouse;
	bool _isRunningLaser;
	public LayerMask _laserMask;
	/// <summary>
	/// Names of up to six colliders already hit by the current laser burst, so each machine is
	/// damaged once per burst.
	/// </summary>
	string[] _laserMultiHitSaver;

	//外部参照用
	machineStatus _status;
	statusManagement _sManage;
	photonSender _sender;

	//ai用
	float _timer;

	//デバフタイマー
	bool _adStart;

	//再生するSE
	public AudioSource _actSound;
	#endregion


	// Use this for initialization
	void Start () {
		if(commonVariables._currentPlace==1){
			initializeAst();
			_reloadTimer=_reloadTime;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(commonVariables._currentPlace==1){
			if(_status != null){
				if(commonVariables._cv_raceStatus==2 || commonVariables._cv_raceStatus==3){
					if(_status._currentHealth>0 || _status._enabledOverride){
						if(!_status._isShifting){
							// Ticks only while the machine is alive or overridden and not
							// shifting; clamping at zero lets the exact ==0f checks below succeed.
							_reloadTimer-=Time.deltaTime;
							if(_reloadTimer < 0f){
								_reloadTimer=0f;
							}
							if(_isMine){
								// Reload percent for the UI, e.g. _reloadTime 10 and 2.5 s left
								// gives 100-25 = 75.
								commonVariables._astReloading[_usingKeyNum-1]=100-Mathf.RoundToInt(_reloadTimer*100/_reloadTime);
							}

							_remaining=0;
							if(_sManage._currentFormIsMain){
								_remaining=_status._astRemaining[_usingKeyNum-1];
							}else{
								_remaining=_status._astRemainingSub[_usingKeyNum-1];
							}
							if(_isMine && cInput.GetButtonDown("ast"+_usingKeyNum) && _reloadTimer==0f && _remaining>0 && !commonVariables._isPause){
								// Reload starts before dispatch; type 1 resets it to zero when
								// auto-drive cannot start, so the press costs nothing.
								_reloadTimer=_reloadTime;
								if(_type==0){
									subUsableNum();
									StartCoroutine(fireCannonProcess());
									forcefeedbackManage._powOneshot++;
									}else if(_type==1){
									if(!commonVariables._preOverride && !commonVariables._enabledOverride && !_status._currentyAutoDrive){
										subUsableNum();
										enableAutoDrive();
									}else{
										_reloadTimer=0f;
									}
								}else if(_type==2){
									subUsableNum();
									selfDestruct();
									forcefeedbackManage._powOneshot++;
									}else if(_type==3){
									subUsableNum();
									StartCoroutine(fireGravCannon());
								}else if(_type==4){
									subUsableNum();
									StartCoroutine(setAstMine());
								}
							}
						}
					}

					if(_adStart){
						commonVariables._astAutoDriveRemaining-=Time.deltaTime;
						if(commonVariables._astAutoDriveRemaining<0f){
							commonVariables._astAutoDriveRemaining=0;
							_adStart=false;
						}
					}


					RaycastHit hit;
					// Beam is a radius-3 sphere cast from the fire mouth, checked every frame the
					// laser runs.
					if(_isRunningLaser && Physics.SphereCast(_fireMouse.transform.position,3.0f,_fireMouse.transform.forward,out hit, 9999f, _laserMask)){
						Debug.Log(hit.collider.name);

						if(hit.collider.gameObject.tag=="breakable"){
							// Breakable objects bypass the hit list and lose _val01 health every
							// frame they stay in the beam.
							hit.collider.gameObject.GetComponent<breakableObject>()._currentHealth-=Mathf.RoundToInt(_val01);
							}else{

							bool saver=false;
							for(int i=0;i<6;i++){
								if(_laserMultiHitSaver[i]==hit.collider.name){
									saver=true;
									break;
								}
							}
							// The firing machine itself is never hit.
							if(hit.collider.name==_status.gameObject.name){
								saver=true;
							}

							if(!saver){
								Debug.Log("#SCC hit");
								for(int i=0;i<6;i++){
									// The name goes into the first empty slot of the six.
									if(_laserMultiHitSaver[i] == string.Empty || _laserMultiHitSaver[i] ==null){
										_laserMultiHitSaver[i]=hit.collider.name;
										break;
									}
								}
								var hitTarget = hit.collider.gameObject;

								// Damage is half the firer's max health, e.g. 1000 gives 500
								// damage and an impulse of 500 pushing the target away from this
								// object.
								float _dam=_status._maxHealth*0.5f;
								var _manage = hitTarget.GetComponent<statusManagement>();
								_manage.nonHitDam(Mathf.RoundToInt(_dam),_isMine,_sender._pv.owner);
								var _rigd = hitTarget.GetComponent<Rigidbody>();
								Vector3 _forceVec = (hitTarget.transform.position-this.transform.position).normalized;
								_rigd.AddForce(_forceVec*_dam,ForceMode.Impulse);
							}

						}

					}

				}
			}
		}
	}

	void initializeAst(){
		_status=transform.root.GetComponent<machineStatus>();
		_isMine=_status.gameObject.GetComponent<machineInitialize>()._isMine;
		_sManage=_status.gameObject.GetComponent<statusManagement>();

		//通信用
		if(_type==0 || _type==2 || _type==3 || _type==4){
			// Only types that spawn or sync projectiles fetch the photonSender; type 1 leaves it
			// null.
			_sender=_status.gameObject.GetComponent<photonSender>();
			Debug.Log(_sender.gameObject.name);
		}

		//自分専用でなければ、初回限定
		if(commonVariables._cv_raceStatus<=1){
			if(_sManage._currentFormIsMain){
				_status._astRemaining[_usingKeyNum-1]=_usableNum;
			}else{
				_status._astRemainingSub[_usingKeyNum-1]=_usableNum;
			}
		}

		//自機だった場合のみ処理
		if(_isMine){
			commonVariables._astNames[_usingKeyNum-1]=_name;
			if(_sManage._currentFormIsMain){
				commonVariables._astRemanings[_usingKeyNum-1]=_status._astRemaining[_usingKeyNum-1];
			}else{
				commonVariables._astRemanings[_usingKeyNum-1]=_status._astRemainingSub[_usingKeyNum-1];
			}
			commonVariables._astMaxNum[_usingKeyNum-1]=_usableNum;

		}else{
			// AI runs only where this client controls the machine: offline, or a scene-owned view
			// this client owns.
			if(PhotonNetwork.offlineMode==true || (_status._photonview.isSceneView && _status._photonview.isMine)){
				StartCoroutine(aiAssistControl());
			}
		}

		//SGCならレーザーチェック用config
		if(_type==3){
			_laserMultiHitSaver=new string[6];
			// Registers this assist under its slot index, the same index fireGravCannon sends in
			// its syncAssistLaser RPC.
			_sender._assist[_usingKeyNum-1]=this;
		}

		//AudioSourceがあったら音量を調整
		if(_actSound!=null){
			// Volume is one tenth of the configured SE value.
			_actSound.volume=config._sSEvol*0.1f;
		}
	}

	/// <summary>
	/// Decrements without a lower bound; callers check _remaining&gt;0 first, except syncSGC.
	/// </summary>
	void subUsableNum(){
		if(_sManage._currentFormIsMain){
			_status._astRemaining[_usingKeyNum-1]--;
			if(_isMine){
				commonVariables._astRemanings[_usingKeyNum-1]=_status._astRemaining[_usingKeyNum-1];
			}
		}else{
			_status._astRemainingSub[_usingKeyNum-1]--;
			if(_isMine){
				commonVariables._astRemanings[_usingKeyNum-1]=_status._astRemainingSub[_usingKeyNum-1];
			}
		}
	}

	#region fireCannonProcess
	IEnumerator fireCannonProcess(){
		_actSound.Play();

		//ダメージエフェクトループ起動
		if(_isMine){
			camFlash._shakeSw=true;
			camFlash._shakePos=new Vector3(0.0f, 0.0f, 0.1f);
			camFlash._shakeMagnitude=16f;
			camFlash._flashSw=true;
		}


		//エフェクトを開始
		_fireEffects.Play(true);

		//アニメーション開始
		_anim.SetInteger("act",1);

		// Launch vector is the machine's velocity plus the fire mouth's up direction times _val02,
		// so the shell carries the machine's motion.
		Vector3 _targetVec=_status.gameObject.GetComponent<Rigidbody>().velocity+_fireMouse.transform.TransformDirection(Vector3.up)*_val02;
		GameObject _obj=Instantiate(Resources.Load("models/bullets/"+_bulletName),_fireMouse.transform.position, Quaternion.identity) as GameObject;
		nonHitBombSystem _nhbs=_obj.GetComponent<nonHitBombSystem>();
		_nhbs._pow=_val01;
		_nhbs._isMine=_isMine;
		_nhbs._owner=_sender._pv.owner;
		_obj.GetComponent<Rigidbody>().AddForce(_targetVec,ForceMode.Impulse);

		//photonSyncInfo
		_sender._pv.RPC("syncAssist",PhotonTargets.Others,_fireMouse.transform.position,_targetVec,"models/bullets/"+_bulletName,_val01,false);

		yield return new WaitForSeconds(2.0f);
		_anim.SetInteger("act",0);
	}
	#endregion

	#region enableAutoDrive
	void enableAutoDrive(){
		// Only the local player's machine starts the coroutine, though the use count was already
		// spent for any machine.
		if(_isMine){
			SoundManager.Instance.PlaySE(13);
			StartCoroutine(autoDrive());
		}
	}

	IEnumerator autoDrive(){
		autoCruise _ac=_status.gameObject.GetComponent<autoCruise>();

		//デバフ適用
		_ac._cpuLevel=1.9f;
		_ac._enebledAutocruise=true;

		//Canvas用
		_adStart=true;
		commonVariables._astAutoDriveRemaining=_val03;

		// While true, Update refuses another type-1 use.
		_status._currentyAutoDrive=true;

		yield return new WaitForSeconds(_val03);
		_ac._enebledAutocruise=false;
		_ac._cpuLevel=2.0f;
		_status._currentyAutoDrive=false;
	}
	#endregion

	#region selfDestruct
	void selfDestruct(){

		if(_isMine){

			camFlash._shakeSw=true;
			camFlash._shakePos=new Vector3(0.02f, 0.02f, 0.08f);
			camFlash._shakeMagnitude=30f;
			camFlash._flashSw=true;
		}

		// The bomb is spawned in place with no impulse, matching the Vector3.zero sent to others.
		GameObject _obj=Instantiate(Resources.Load("models/bullets/"+_bulletName),_fireMouse.transform.position, Quaternion.identity) as GameObject;
		nonHitBombSystem _nhbs=_obj.GetComponent<nonHitBombSystem>();
		_nhbs._pow=_val01;
		_nhbs._isMine=_isMine;
		_nhbs._owner=_sender._pv.owner;

		//photonSyncInfo
		_sender._pv.RPC("syncAssist",PhotonTargets.Others,_fireMouse.transform.position,Vector3.zero,"models/bullets/"+_bulletName,_val01,false);
	}
	#endregion

	#region spaceGravCannon
	IEnumerator fireGravCannon(){

		//ローカル
		_actSound.Play();

		//photonSyncInfo
		if(_sender._pv.isMine){
			_sender._pv.RPC("syncAssistLaser",PhotonTargets.Others,_usingKeyNum-1);
		}

		_anim.SetInteger("act",1);
		// Timeline: 3 s wind-up, charge effect, 2 s more, 5 s of beam, 1 s cooldown: 11 s in all.
		yield return new WaitForSeconds(3.0f);
		_chargeEffects.SetActive(true);
		yield return new WaitForSeconds(2.0f);

		if(_isMine){
			camFlash._shakeSw=true;
			camFlash._shakePos=new Vector3(0.0f, 0.0f, 0.1f);
			camFlash._shakeMagnitude=16f;
			camFlash._flashSw=true;

			forcefeedbackManage._powOneshot++;
		}

		// A new hit list for each burst lets every machine be hit once again.
		_laserMultiHitSaver=new string[6];
		_isRunningLaser=true;

		_laserEffects.SetActive(true);
		yield return new WaitForSeconds(5.0f);

		_isRunningLaser=false;

		_laserEffects.SetActive(false);
		yield return new WaitForSeconds(1.0f);
		_chargeEffects.SetActive(false);
		_anim.SetInteger("act",0);
		yield return null;
	}

	/// <summary>
	/// Remote entry point: spends a use and runs the same sequence without checking reload or
	/// remaining uses.
	/// </summary>
	public void syncSGC(){
		subUsableNum();
		StartCoroutine(fireGravCannon());
	}


	#endregion

	#region setAstMine
	IEnumerator setAstMine(){
		_actSound.Play();

		//エフェクトを開始
		_fireEffects.Play(true);

		//アニメーション開始
		_anim.SetInteger("act",1);

		GameObject _obj=Instantiate(Resources.Load("models/bullets/"+_bulletName),_fireMouse.transform.position, Quaternion.identity) as GameObject;
		nonHitBombSystem _nhbs=_obj.GetComponent<nonHitBombSystem>();
		_nhbs._pow=_val01;
		_nhbs._isMine=_isMine;
		_nhbs._owner=_sender._pv.owner;
		// Unlike the cannon, the mine is told to ignore its own machine.
		_nhbs._ignore=_status.gameObject;

		//ここで設定
		Vector3 _targetVec=_status.gameObject.GetComponent<Rigidbody>().velocity+_fireMouse.transform.TransformDirection(Vector3.up)*_val02;
		_obj.GetComponent<Rigidbody>().AddForce(_targetVec,ForceMode.Impulse);

		//photonSyncInfo
		_sender._pv.RPC("syncAssist",PhotonTargets.Others,_fireMouse.transform.position,_targetVec,"models/bullets/"+_bulletName,_val01,true);

		yield return new WaitForSeconds(1.0f);


		_anim.SetInteger("act",0);
	}
	#endregion

	#region aiAssistControl
	IEnumerator aiAssistControl(){

		while (true) {

			// Polls at random 0.1–0.3 s intervals instead of every frame.
			yield return new WaitForSeconds(Random.Range(0.1f,0.3f));
			if(commonVariables._currentPlace==1){
				if(_status != null){
					if(commonVariables._cv_raceStatus==2 || commonVariables._cv_raceStatus==3){
						
						// Needs every slot lock clear; the reload is set before each type's own
						// test, so a failed test still waits a full reload. Type 1 has no branch
						// here.
						if(_reloadTimer==0f && _remaining>0 && !_status._currentlyUsingAst[0] && !_status._currentlyUsingAst[1] && !_status._currentlyUsingAst[2] ){
							
							_reloadTimer=_reloadTime;
							
							if(_type==0){
								
								if(_aiFireCnnChk() && !_status._isTurned && !_status._enabledBst){
									subUsableNum();
									_status._currentlyUsingAst[_usingKeyNum-1]=true;
									StartCoroutine(fireCannonProcess());
									StartCoroutine(releaseAstLock());
								}

							}
							else if(_type==2){
								//使用条件緩和

								bool _playerNear=false;
								foreach (GameObject _gm in commonVariables._otherPlayers){
									// Another machine within 450 units counts as near.
									if((_gm!=_status.gameObject) && (_gm!=null) && Vector3.Distance(_status.gameObject.transform.position,_gm.transform.position) < 450f){
										_playerNear=true;
									}
								}

								// Roughly a 4% chance per poll once overridden with a player near.
								if(_status._enabledOverride && Random.Range(0f,1f)>0.96f && _playerNear){
									subUsableNum();
									_status._currentlyUsingAst[_usingKeyNum-1]=true;
									selfDestruct();
									StartCoroutine(releaseAstLock());
								}
								
							}else if(_type==3){
								
								// 40% chance whenever the narrower aim check sees anything on the
								// laser mask.
								if(_aiLaserCheck() && Random.Range(0f,1f)>0.6f){
									Debug.Log("#AI SCC FIRE");
									
									subUsableNum();
									_status._currentlyUsingAst[_usingKeyNum-1]=true;
									StartCoroutine(fireGravCannon());
									StartCoroutine(releaseAstLock());
								}
								
							}else if(_type==4){
								
								// Only when rank is not 2, 3 or 4, with about a 6% chance; no slot
								// lock is taken.
								if(_status._currentRank!=3 && _status._currentRank!=2 && _status._currentRank!=4 && Random.Range(0f,1f)>0.94f){
									Debug.Log("#AI MINE FIRE");
									subUsableNum();
									StartCoroutine(setAstMine());
								}
								
							}
							
						}
					}
				}
			}
		}
	}

	IEnumerator releaseAstLock(){
		// The slot stays locked for a random 3–10 s.
		yield return new WaitForSeconds(Random.Range(3f,10f));
		_status._currentlyUsingAst[_usingKeyNum-1]=false;
	}

	//前方から＋一定距離範囲外
	bool _aiFireCnnChk(){
		foreach (GameObject _gm in commonVariables._otherPlayers){
			if(_gm!=null){
				var relPos = _gm.transform.position-gameObject.transform.position;
				var myRight = transform.TransformDirection(Vector3.right);
				var myForward = transform.TransformDirection(Vector3.forward);
				float dotR = Vector3.Dot(myRight, relPos.normalized);
				float dotF = Vector3.Dot(myForward, relPos.normalized);
				
				// |dotR| below 0.6 and positive dotF keeps targets in a forward cone; they must
				// also be over 500 units away, and the first match returns true.
				if (Mathf.Abs(dotR) < 0.6f && dotF > 0){
					float _dist = Vector3.Distance(_gm.transform.position,gameObject.transform.position);
					if (_dist > 500f){
						return true;
					}
				}
			}
		}
		return false;
	}

	bool _aiLaserCheck(){
		RaycastHit hit;

		// Uses radius 2, thinner than the 3 used by the live beam.
		if(!Physics.SphereCast(_fireMouse.transform.position,2.0f,_fireMouse.transform.forward,out hit, 9999f, _laserMask)){
			return false;
		}else{
			return true;
		}

	}
	#endregion
}
