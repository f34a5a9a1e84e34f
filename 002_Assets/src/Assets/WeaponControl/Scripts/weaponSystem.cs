/*
 * Runs one weapon of a machine: it regenerates energy, cools heat, tracks how ready the weapon is
 * to fire, and spawns and configures bulletSystem projectiles. Update does this only while the
 * race status is 2 or 3, the place is 1 and the game is not paused. A separate blade state machine
 * (_bladeProcess) runs every frame regardless of race state, and FixedUpdate steers the machine
 * during a blade attack. startSetParam must run first: its coroutine derives power, speed,
 * per-shot heat and energy, and the bullet prefab name. Every shot fired here calls fireBullet
 * and, when online, sends an RPC carrying velocity, target name and _errCode; fireBulletSync
 * rebuilds a shot from those same values.
 */
using UnityEngine;
using System.Collections;

public class weaponSystem : MonoBehaviour {

	/// <summary>
	/// When true, firing follows cInput buttons (plus mouse button 1 on the right) or _requetFire;
	/// when false, only _requetFire fires, and fireBullet is called with _isCPU true.
	/// </summary>
	public bool _isMine;
	/// <summary>
	/// Selects the Latk or Ratk button, the L or R flags on _machineStatus, and slot 0 (left) or 1
	/// (right) in the commonVariables gauge arrays.
	/// </summary>
	public bool _isLeft;

	public machineStatus _machineStatus;
	public Rigidbody _myRigid;
	/// <summary>
	/// Only element 0 is read; it gives the spawn position, rotation and launch direction.
	/// </summary>
	public Transform[] _mouse = new Transform[3];

	/// <summary>
	/// Cooling and generation are per-second rates (scaled by Time.deltaTime in Update); setParam
	/// lowers and caps them.
	/// </summary>
	public int _wepCooling;
	public int _wepGeneration;
	public float _wepCapacity;

	/// <summary>
	/// Heat added and energy spent per shot, both computed in setParam from _wepPow[0].
	/// </summary>
	public float _wepFireHeat;
	public float _wepFireEnergy;
	public float _wepBulletTime;

	public float _wepPowBase;
	public float _wepSpdBase;
	public float _wepSizeBase;
	public float _wepBulletWeightBase;
	public float _wepTimeBase;

	public float _wepAddPow;
	public float _wepAddSpd;
	public float _wepAddWeight;
	public float _wepAddTime;

	/// <summary>
	/// setParam multiplies _wepHeatCoe by power to get heat per shot, and subtracts _wepHeat and
	/// _wepUsage from cooling and generation.
	/// </summary>
	public float _wepHeatCoe;
	public float _wepUsage;
	public float _wepHeat;
	public float _wepShield;
	public float _wepWeight;

	public bool _isJkr;
	public int _wepType;
	public bool _wepLockonable;
	public bool _wepHomingable;
	public string _wepBulletName;
	/// <summary>
	/// A value of 1 marks projectiles as grenades and adds a shock-wave object at the start of
	/// blade stage 2.
	/// </summary>
	public int _wepSpBullet;

	/// <summary>
	/// These arrays hold three slots, but the code reads and writes only index 0.
	/// </summary>
	public int[] _wepPow = new int[3];
	public float[] _wepLifetime = new float[3];
	public float[] _wepSpd = new float[3];
	public float[] _wepSize = new float[3];
	public float[] _wepBulletWeight = new float[3];

	public float _currentEnergy;
	public float _currentHeat;

	/// <summary>
	/// Recomputed each frame from heat, energy and health; it gates every shot.
	/// </summary>
	bool _enabledFire;
	public bool _requetFire;
	/// <summary>
	/// Readiness runs from 0 to 1, and a shot needs exactly 1. _standbyTimer2 counts time spent at
	/// full readiness and clears _wepReady after 3 s.
	/// </summary>
	float _standbyTimer;
	float _standbyTimer2;

	bool _wepReady;
	float _fireAnimTimer;

	/// <summary>
	/// 0 = idle, 1 = blade charging, 2 = blade strike and recovery; fireBullet and fireBulletSync
	/// set it to 1 for weapon type 2.
	/// </summary>
	int _bladeProcess;
	float _bladeTimer;
	/// <summary>
	/// Public so the online owner's key-hold state can be copied to other clients; non-owners read
	/// it instead of their own input.
	/// </summary>
	public bool _bladeChkKey = true;
	bool _bladeHomingOnce;
	/// <summary>
	/// Holds the machine's layer while a blade attack moves it to layer 29; restored when stage 2
	/// ends.
	/// </summary>
	int _layerTemp;
	GameObject _bladeBullet;
	bool _bladeAddForceOnce;
	float _bladeAtkAccel;

	public photonSender _sender;
	public battleSoundsController _sound;

	/// <summary>
	/// Three characters of '0' or '1', one each for the _errBst, _errDam and _errOr flags in that
	/// order; fireBullet rewrites it and the RPCs send it.
	/// </summary>
	string _errCode = "000";

	// Use this for initialization
	void Start () {
		// A weapon starts unarmed and at zero readiness, so it cannot fire until readiness ramps
		// to 1.
		_standbyTimer = 0.0f;
		_wepReady = false;
	}
	
	// Update is called once per frame
	void Update (){
		// Gates the energy, firing and gauge logic only; the blade section after this block still
		// advances while paused or outside these states.
		if(commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3 ){
			if(commonVariables._currentPlace == 1 && commonVariables._isPause == false){

				//	EN CHAP HEAT
				if(_bladeProcess == 0){
					//	EN
					if(_machineStatus._enabledOverride == false){
						// Energy regenerates only while no blade attack is running, doubled under
						// override. Example: generation 20 over a 0.02 s frame adds 0.4, or 0.8
						// under override.
						_currentEnergy += Time.deltaTime * (float)_wepGeneration;
					}else{
						_currentEnergy += Time.deltaTime * (float)_wepGeneration * 2.0f;
					}
					if(_currentEnergy > _wepCapacity){
						_currentEnergy = _wepCapacity;
					}
					//	CHAP
					if(_machineStatus._enabledOverride == false){
						// Heat vents the same way and is clamped at zero, because the fire check
						// below needs heat to be fully gone.
						_currentHeat -= Time.deltaTime * (float)_wepCooling;
					}else{
						_currentHeat -= Time.deltaTime * (float)_wepCooling * 2.0f;
					}
					if(_currentHeat < 0.0f){
						_currentHeat = 0.0f;
					}
				}

				//	FIRE
				if(_currentHeat <= 0.0f && _currentEnergy >= _wepFireEnergy && (_machineStatus._enabledOverride || _machineStatus._currentHealth > 0) ){
					// Every shot needs heat back at zero, so each shot waits out the full
					// cooldown. The reload animation flag is always the inverse of _enabledFire.
					_enabledFire = true;
					if(_isLeft) _machineStatus._animReloadL = false;
					else _machineStatus._animReloadR = false;
				}else{
					_enabledFire = false;
					if(_isLeft) _machineStatus._animReloadL = true;
					else _machineStatus._animReloadR = true;
				}

				//	STANDBY

				if(_bladeProcess == 0 && _machineStatus._isBldAtk == 0){
					if(_isMine == true){
						if(_isLeft == true){
							// For _isJkr weapons the first press sets _jkrState to 1, turns on
							// _jkrEnabled and stops the machine; this happens only while
							// _preOverride is true. Once _jkrState is non-zero, later presses arm
							// the weapon normally.
							if(_isJkr == false){
								if(cInput.GetButton("Latk") || _requetFire == true){
									if(_machineStatus._lockLwep == false) _wepReady = true;
								}
							}else{
								if(commonVariables._jkrState == 0){
									if(commonVariables._preOverride == true && commonVariables._jkrState == 0 && cInput.GetButton("Latk") && !_machineStatus._lockLwep){
										commonVariables._jkrState = 1;
										_machineStatus._jkrEnabled = true;
										_myRigid.velocity = Vector3.zero;
									}
								}else{
									if(cInput.GetButton("Latk") && !_machineStatus._lockLwep) _wepReady = true;
								}
							}
							// Publishes the readiness value as it stood before this frame's ramp
							// or decay below.
							_machineStatus._standbyTimerL = _standbyTimer;
						}else{
							if(_isJkr == false){
								// The right weapon also arms on mouse button 1.
								if(cInput.GetButton("Ratk") || _requetFire == true || Input.GetMouseButton(1)){
									if(_machineStatus._lockRwep == false) _wepReady = true;
								}
							}else{
								if(commonVariables._jkrState == 0){
									if(commonVariables._preOverride == true && commonVariables._jkrState == 0 && cInput.GetButton("Ratk") && !_machineStatus._lockRwep){
										commonVariables._jkrState = 1;
										_machineStatus._jkrEnabled = true;
										_myRigid.velocity = Vector3.zero;
									}
								}else{
									if(cInput.GetButton("Ratk") && !_machineStatus._lockRwep) _wepReady = true;
								}
							}
							_machineStatus._standbyTimerR = _standbyTimer;
						}
						
						if(_wepReady == true){
							// Readiness rises at 2 per second, so it goes from 0 to full in 0.5 s.
							// After 3 s at full, _wepReady clears, but a held button sets it again
							// on the next frame.
							_standbyTimer += Time.deltaTime * 2.0f;
							if(_isLeft) _machineStatus._animKamaeL = true;
							else _machineStatus._animKamaeR = true;
							if(_standbyTimer > 1.0f){
								_standbyTimer = 1.0f;
								_standbyTimer2 += Time.deltaTime;
								if(_standbyTimer2 >= 3.0f){
									_standbyTimer2 = 0.0f;
									_wepReady = false;
								}
							}
						}else{
							// Readiness decays slowly, 1 to 0 in 5 s. Any value below 1 already
							// blocks firing, and the ready pose is dropped only at 0.
							_standbyTimer -= Time.deltaTime * 0.2f;
							if(_standbyTimer <= 0.0f){
								_standbyTimer = 0.0f;
								if(_isLeft) _machineStatus._animKamaeL = false;
								else _machineStatus._animKamaeR = false;
							}
						}

						// When the machine starts a turn, readiness drops to zero unless a blade
						// attack is active.
						if(_machineStatus._isTurnStart == true){
							if(_machineStatus._isBldAtk == 0){
								_standbyTimer = 0.0f;
							}
						}
					}else{
						// Without local input, the weapon always counts as fully ready and holds
						// the ready pose; only _requetFire arms it.
						_standbyTimer = 1.0f;
						if(_isLeft == true){
							if(_requetFire == true) _wepReady = true;
							_machineStatus._standbyTimerL = _standbyTimer;
						}else{
							if(_requetFire == true) _wepReady = true;
							_machineStatus._standbyTimerR = _standbyTimer;
						}
						
						if(_isLeft) _machineStatus._animKamaeL = true;
						else _machineStatus._animKamaeR = true;
					}
				}

				//	ATK
				if(_isMine == true){
					//SINGLE
					if(_isLeft == true){
						if(cInput.GetButton("Latk") || _requetFire == true){
							// fireBullet runs before the RPC, so the _errCode sent is the one just
							// rolled and the other clients apply the same error flags. An empty
							// target name is sent when nothing is locked.
							if(_enabledFire == true && _standbyTimer >= 1.0f && _machineStatus._lockLwep == false){
								fireBullet(false);
								if(!PhotonNetwork.offlineMode){
									string _tempTargetPV = string.Empty;
									if(_machineStatus._lockTarget != null){
										_tempTargetPV = _machineStatus._lockTarget.name;
									}
									_sender._pv.RPC("fireWepL", PhotonTargets.Others,false,_myRigid.velocity,_tempTargetPV,_errCode);
								}
								_machineStatus._animFireL = true;
								_fireAnimTimer = 0.0f;
								// Force feedback grows by power × 0.0001 per shot (power 3000 adds
								// 0.3), or by 0.25 for the blade. Both are added only while the
								// total is under 0.8, so one step can push it past 0.8.
								if(_wepType != 2){
									if(forcefeedbackManage._powOneshot < 0.8f){
										forcefeedbackManage._powOneshot += (float)_wepPow[0] * 0.0001f;
									}
									_sound._wepLeft.Play();
								}else{
									if(forcefeedbackManage._powOneshot < 0.8f){
										forcefeedbackManage._powOneshot += 0.25f;
									}
								}
							}else{
								// Clears the fire animation flag 0.5 s after the last shot; blade
								// weapons keep it until blade stage 2 clears it.
								if(_wepType != 2){
									_fireAnimTimer += Time.deltaTime;
									if(_fireAnimTimer > 0.5f){
										_machineStatus._animFireL = false;
									}
								}
							}
						}else{
							if(_wepType != 2){
								_fireAnimTimer += Time.deltaTime;
								if(_fireAnimTimer > 0.5f){
									_machineStatus._animFireL = false;
								}
							}
						}
					}else{
						if(cInput.GetButton("Ratk") || _requetFire == true){
							if(_enabledFire == true && _standbyTimer >= 1.0f && _machineStatus._lockRwep == false){
								fireBullet(false);
								if(!PhotonNetwork.offlineMode){
									string _tempTargetPV = string.Empty;
									if(_machineStatus._lockTarget != null){
										_tempTargetPV = _machineStatus._lockTarget.name;
									}
									_sender._pv.RPC("fireWepR", PhotonTargets.Others,false,_myRigid.velocity,_tempTargetPV,_errCode);
								}
								_machineStatus._animFireR = true;
								_fireAnimTimer = 0.0f;

								if(_wepType != 2){
									if(forcefeedbackManage._powOneshot < 0.8f){
										forcefeedbackManage._powOneshot += (float)_wepPow[0] * 0.0001f;
									}
									_sound._wepRight.Play();
								}else{
									if(forcefeedbackManage._powOneshot < 0.8f){
										forcefeedbackManage._powOneshot += 0.25f;
									}
								}
							}else{
								if(_wepType != 2){
									_fireAnimTimer += Time.deltaTime;
									if(_fireAnimTimer > 0.5f){
										_machineStatus._animFireR = false;
									}
								}
							}
						}else{
							if(_wepType != 2){
								_fireAnimTimer += Time.deltaTime;
								if(_fireAnimTimer > 0.5f){
									_machineStatus._animFireR = false;
								}
							}
						}
					}
				}else{
					if(_isLeft == true){
						// The non-local path checks health again, fires with the CPU power rule,
						// and plays sound, but adds no fire animation or force feedback.
						if(_requetFire == true && _enabledFire == true && _standbyTimer >= 1.0f && _machineStatus._lockLwep == false){
							if(_machineStatus._currentHealth > 0 || _machineStatus._enabledOverride == true){
								fireBullet(true);
								if(!PhotonNetwork.offlineMode){
									string _tempTargetPV = string.Empty;
									if(_machineStatus._lockTarget != null){
										_tempTargetPV = _machineStatus._lockTarget.name;
									}
									_sender._pv.RPC("fireWepL", PhotonTargets.Others,true,_myRigid.velocity,_tempTargetPV,_errCode);
								}
								if(_wepType != 2)_sound._wepLeft.Play();
							}
						}
					}else{
						if(_requetFire == true && _enabledFire == true && _standbyTimer >= 1.0f && _machineStatus._lockRwep == false){
							if(_machineStatus._currentHealth > 0 || _machineStatus._enabledOverride == true){
								fireBullet(true);
								if(!PhotonNetwork.offlineMode){
									string _tempTargetPV = string.Empty;
									if(_machineStatus._lockTarget != null){
										_tempTargetPV = _machineStatus._lockTarget.name;
									}
									_sender._pv.RPC("fireWepR", PhotonTargets.Others,true,_myRigid.velocity,_tempTargetPV,_errCode);
								}
								if(_wepType != 2)_sound._wepRight.Play();
							}
						}
					}
				}

				//	POP
				if(_isMine == true){
					// Gauge ratios: heat 15 against 30 heat per shot gives 0.5, so the cooling
					// gauge reads 1.0 right after a shot.
					float _tempWepCoolingVal = _currentHeat / _wepFireHeat;
					float _tempWepEnergyVal = _currentEnergy / _wepCapacity;
					if(_isLeft == true){
						commonVariables._wepCoolingVal[0] = _tempWepCoolingVal;
						commonVariables._wepEnergyVal[0] = _tempWepEnergyVal;
					}else{
						commonVariables._wepCoolingVal[1] = _tempWepCoolingVal;
						commonVariables._wepEnergyVal[1] = _tempWepEnergyVal;
					}
				}
			}
		}
		
		
		
		//	BLADE
		if(_bladeProcess == 1){
			// Stage 1 holds readiness at full and the bld animation at 1 while it measures how
			// long the attack key is held.
			_bladeTimer += Time.deltaTime;
			_standbyTimer = 1.0f;
			_machineStatus._myAnim.myAnim.SetInteger("bld",1);
			
			bool _chkKeyholdMine = false;
			if(_isMine == true){
				if(_isLeft){
					if(cInput.GetButton("Latk")){
						_chkKeyholdMine = true;
					}else{
						_chkKeyholdMine = false;
					}
				}else{
					if(cInput.GetButton("Ratk")){
						_chkKeyholdMine = true;
					}else{
						_chkKeyholdMine = false;
					}
				}
			}else{
				// Without local input, the owner (or offline play) keeps holding while the lock
				// target is 20 or more units away; other non-local cases count as holding.
				if(_sender._pv.isMine == true || PhotonNetwork.offlineMode == true){
					if(_machineStatus._lockTargetRange >= 20.0f){
						_chkKeyholdMine = true;
					}
				}else{
					_chkKeyholdMine = true;
				}
			}

			// Online, the owner publishes its hold state in _bladeChkKey and non-owners replace
			// theirs with it; offline the local value is used directly.
			if(PhotonNetwork.offlineMode == false && _sender._pv.isMine == true){
				_bladeChkKey = _chkKeyholdMine;
			}else if(PhotonNetwork.offlineMode == false && _sender._pv.isMine == false){
				_chkKeyholdMine = _bladeChkKey;
			}
			
			// Only the photon view owner gets a non-zero impulse. Speed above 110 counts half (150
			// becomes 130), then the result is multiplied by mass and 1.5.
			_bladeAtkAccel = 0.0f;
			if(_sender._pv.isMine == true){
				float _tempSpd = _wepSpd[0];
				if(_wepSpd[0] > 110.0f){
					_tempSpd = (_tempSpd - 110.0f) * 0.5f + 110.0f;
				}
				_bladeAtkAccel = _tempSpd * _myRigid.mass * 1.5f;
			}

			// Stage 1 ends at lifetime minus 1 s (lifetime 3 releases at 2 s), or earlier on key
			// release after 0.5 s. The early release also destroys the blade object after 1 s.
			// Both paths move to stage 2, play sound, push the machine forward and zoom the camera
			// locally when speed exceeds 30.
			if(_bladeTimer > (_wepLifetime[0] - 1.0f)){
				_bladeTimer = 0.0f;
				_bladeProcess = 2;
				_machineStatus._myAnim.myAnim.SetInteger("bld",2);
				if(_isLeft){
					_sound._wepLeft.Play();
				}else{
					_sound._wepRight.Play();
				}
					_myRigid.AddRelativeForce(Vector3.forward * _bladeAtkAccel,ForceMode.Impulse);
					if(_wepSpd[0] > 30.0f && _isMine == true){
						cameraActionControl._forceCameraZoom = true;
					}
			}else if(_bladeTimer > 0.5f && _chkKeyholdMine == false){
				_bladeTimer = 0.0f;
				_bladeProcess = 2;
				_machineStatus._myAnim.myAnim.SetInteger("bld",2);
				if(_isLeft){
					_sound._wepLeft.Play();
				}else{
					_sound._wepRight.Play();
				}
				Destroy(_bladeBullet,1.0f);
				_bladeBullet = null;
				_myRigid.AddRelativeForce(Vector3.forward * _bladeAtkAccel,ForceMode.Impulse);
				if(_wepSpd[0] > 30.0f && _isMine == true){
					cameraActionControl._forceCameraZoom = true;
				}
			}

		}else if(_bladeProcess == 2){
			// _bladeTimer is exactly zero only on the first stage-2 frame, because both
			// transitions reset it. The shock wave is parented to the machine and ignores it; its
			// power is weight × speed × 3 (2 × 100 gives 600) and its radius is size × 10.
			if(_bladeTimer == 0.0f && _wepSpBullet == 1){
				GameObject _bld = Instantiate(Resources.Load("models/bullets/grenade_bomb_blade"),_machineStatus.gameObject.transform.position,_machineStatus.gameObject.transform.rotation,_machineStatus.gameObject.transform) as GameObject;
				nonHitBombSystem _bld_script = _bld.GetComponent<nonHitBombSystem>();
				_bld_script._ignore = _machineStatus.gameObject;
				_bld_script._pow = _wepBulletWeight[0] * _wepSpd[0] * 3.0f;
				Debug.Log("#Blade shock wave: " + _bld_script._pow);
				_bld_script._radius = _wepSize[0] * 10.0f;
				_bld_script._owner = _sender._pv.owner;
			}

			
			// The stage-2 timeline runs 0 to 0.5 s strike pose, then 0.5 to 2 s one backward
			// impulse of half the forward push, then 2 to 3 s animation reset. After 3 s both
			// weapons unlock, _isBldAtk clears and the layer is restored.
			_bladeTimer += Time.deltaTime;
			if(_bladeTimer > 3.0f){
				_bladeTimer = 0.0f;
				_bladeProcess = 0;
				_machineStatus._lockLwep = false;
				_machineStatus._lockRwep = false;
				_machineStatus._isBldAtk = 0;
				_machineStatus.gameObject.layer = _layerTemp;
			}else if(_bladeTimer > 2.0f){
				_machineStatus._myAnim.myAnim.SetInteger("bld",0);
				_machineStatus._animFireR = false;
				_machineStatus._animFireL = false;
			}else if(_bladeTimer > 0.5f){
				_machineStatus._myAnim.myAnim.SetInteger("bld",2);

				if(_bladeAddForceOnce == false){
					// _bladeAddForceOnce, reset during the first 0.5 s, keeps the recoil to a
					// single impulse per attack.
					_myRigid.AddRelativeForce(Vector3.forward * _bladeAtkAccel * -0.5f,ForceMode.Impulse);
					_bladeAddForceOnce = true;
				}
				
				if(_isMine == true){
					cameraActionControl._forceCameraZoom = false;
				}
			}else{
				_standbyTimer = 1.0f;
				_machineStatus._myAnim.myAnim.SetInteger("bld",2);
				_bladeAddForceOnce = false;
			}
		}else if(_machineStatus._isBldAtk > 0){
			// While the other weapon's blade attack runs, this weapon's readiness drains at 2 per
			// second and is published, so it cannot fire.
			_standbyTimer -= Time.deltaTime * 2.0f;
			if(_standbyTimer < 0.0f){
				_standbyTimer = 0.0f;
			}
			if(_isLeft){
				_machineStatus._standbyTimerL = _standbyTimer;
			}else{
				_machineStatus._standbyTimerR = _standbyTimer;
			}
		}
	}

	/// <summary>
	/// During a blade attack, each physics step turns the whole machine 90% of the way toward the
	/// lock target.
	/// </summary>
	void FixedUpdate(){
		if(_isMine == true){
			if(_bladeProcess > 0){
				// Lockonable blades steer only while more than 10 units away; once closer,
				// _bladeHomingOnce latches and stops steering for the rest of the attack.
				// Homing-only blades keep steering with no distance limit. The local path needs
				// lock progress of 1.
				if(_wepHomingable == true || _wepLockonable == true){
					if(commonVariables._lockTarget != null && commonVariables._lockProgress >= 1.0f){
						if(_wepLockonable == true){
							float _lockDistance = Vector3.Distance(transform.position,commonVariables._lockTarget.transform.position);
							if(_lockDistance > 10.0f && _bladeHomingOnce == false){
								transform.root.rotation = Quaternion.Lerp(transform.root.rotation , Quaternion.LookRotation(commonVariables._lockTarget.transform.position - transform.root.position, transform.root.up),0.9f);
							}else{
								_bladeHomingOnce = true;
							}
						}else if(_wepHomingable == true){
							transform.root.rotation = Quaternion.Lerp(transform.root.rotation , Quaternion.LookRotation(commonVariables._lockTarget.transform.position - transform.root.position, transform.root.up),0.9f);
						}
					}
				}else{
					_bladeHomingOnce = false;
				}
			}else{
				_bladeHomingOnce = false;
			}
		}else{
			// The non-local path uses the machine's own lock target without a progress check.
			if(_bladeProcess > 0){
				if(_machineStatus._lockTarget != null){
					float _lockDistance = Vector3.Distance(transform.position,_machineStatus._lockTarget.transform.position);
					if(_lockDistance > 10.0f && _bladeHomingOnce == false){
						transform.root.rotation = Quaternion.Lerp(transform.root.rotation , Quaternion.LookRotation(_machineStatus._lockTarget.transform.position - transform.root.position, transform.root.up),0.9f);
					}else{
						_bladeHomingOnce = true;
					}
					
				}
			}else{
				_bladeHomingOnce = false;
			}
		}
	}

	/// <summary>
	/// Public entry point; setParam is a coroutine so its steps spread across frames.
	/// </summary>
	public void startSetParam(){
		StartCoroutine(setParam());
	}
	IEnumerator setParam(){
		// Power is base × (1 + bonus): 1000 with bonus 0.5 gives 1500.
		_wepPow[0] =  Mathf.RoundToInt(_wepPowBase * (_wepAddPow + 1.0f));
		// The subtraction applies to the stored rates, so each further call lowers them again.
		_wepCooling -= Mathf.RoundToInt(_wepHeat);
		_wepGeneration -= Mathf.RoundToInt(_wepUsage);
		
		_wepSpd[0] = _wepSpdBase * (_wepAddSpd + 1.0f);
		// Negative, NaN or infinite speed becomes 0.
		if(_wepSpd[0] < 0.0 || float.IsNaN(_wepSpd[0]) || float.IsInfinity(_wepSpd[0])){
			_wepSpd[0] = 0.0f;
		}
		
		// Size scales with the power bonus at 30%: bonus 1.0 gives 1.3 × base.
		_wepSize[0] = _wepSizeBase * (_wepAddPow * 0.3f + 1.0f);
		_wepBulletWeight[0] = _wepBulletWeightBase * (_wepAddWeight + 1.0f);
		_wepLifetime[0] = _wepTimeBase + _wepAddTime;
		// Power 1500 with coefficient 0.02 gives 30 heat per shot and 150 energy per shot; energy
		// starts full.
		_wepFireHeat = (float)_wepPow[0] * _wepHeatCoe;
		_wepFireEnergy = (float)_wepPow[0] * 0.1f;
		_currentEnergy = _wepCapacity;
		if(_isLeft){
			_machineStatus._wepLweight = _wepWeight;
		}else{
			_machineStatus._wepRweight = _wepWeight;
		}

		//	2014/12/31 add 排熱と出力の調整を行う
		if((float)_wepCooling * 0.1f > _wepFireHeat){
			_wepCooling = Mathf.RoundToInt(_wepFireHeat * 10.0f);
		}
		if((float)_wepGeneration * 0.1f > _wepFireEnergy){
			_wepGeneration = Mathf.RoundToInt(_wepFireEnergy * 10.0f);
		}

		yield return null;
		
		// Prefab choice depends on type and power: types 0 and 1 step up at 1500, 4000 and 8000
		// (power 5000 loads bullet03 or bullet03_trap). Type 2 switches at 50000. Other types keep
		// the current name.
		if(_wepType == 0){
			_wepBulletName = "models/bullets/bullet01";
			if(_wepPow[0] >= 8000){
				_wepBulletName = "models/bullets/bullet04";
			}else if(_wepPow[0] >= 4000){
				_wepBulletName = "models/bullets/bullet03";
			}else if(_wepPow[0] >= 1500){
				_wepBulletName = "models/bullets/bullet02";
			}
		}else if(_wepType == 1){
			_wepBulletName = "models/bullets/bullet01_trap";
			if(_wepPow[0] >= 8000){
				_wepBulletName = "models/bullets/bullet04_trap";
			}else if(_wepPow[0] >= 4000){
				_wepBulletName = "models/bullets/bullet03_trap";
			}else if(_wepPow[0] >= 1500){
				_wepBulletName = "models/bullets/bullet02_trap";
			}
		}else if(_wepType == 2){
			if(_wepPow[0] >= 50000){
				_wepBulletName = "models/bullets/bullet02_blade";
			}else{
				_wepBulletName = "models/bullets/bullet01_blade";
			}
		}
		Debug.Log(_wepBulletName);

		yield return null;

		// Sound selection uses the power just computed, so it must follow the power step above.
		_sound.setWepSe(_isLeft,_wepPow[0],_wepType);

		yield return null;

	}

	public void fireBullet(bool _isCPU){
		// Firing needs heat at zero, so after a shot heat equals exactly one shot's worth.
		_currentHeat +=_wepFireHeat;
		_currentEnergy -= _wepFireEnergy;

		//	2014/12/30 add ERR
		bool _errBst = false;
		// Random.Range(0,100) returns 0 to 99, so a stat of 30 sets the flag 30% of the time; 100
		// or more always sets it, 0 or less never. Each roll rewrites only its own character of
		// _errCode.
		if(_machineStatus._errBst > Random.Range(0,100) ){
			_errBst = true;
			_errCode = "1" + _errCode.Substring(1,2);
		}else{
			_errCode = "0" + _errCode.Substring(1,2);
		}
		bool _errDam = false;
		if(_machineStatus._errDam > Random.Range(0,100) ){
			_errDam = true;
			_errCode = _errCode.Substring(0,1) + "1" + _errCode.Substring(2,1);
		}else{
			_errCode = _errCode.Substring(0,1) + "0" + _errCode.Substring(2,1);
		}
		bool _errOr = false;
		if(_machineStatus._errOr > Random.Range(0,100) ){
			_errOr = true;
			_errCode = _errCode.Substring(0,2) + "1";
		}else{
			_errCode = _errCode.Substring(0,2) + "0";
		}
		//ここまで

		GameObject _gom;
		// Blade shots lock both weapons and start stage 1. _isBldAtk becomes 1 for the right
		// weapon and 2 for the left, and the machine moves to layer 29 after saving its layer.
		if(_wepType != 2){
			_gom = Instantiate(Resources.Load(_wepBulletName), _mouse[0].position, _mouse[0].rotation) as GameObject;
		}else{
			_gom = Instantiate(Resources.Load(_wepBulletName), _mouse[0].position, _mouse[0].rotation) as GameObject;
			_machineStatus._lockLwep = true;
			_machineStatus._lockRwep = true;
			_bladeProcess = 1;
			_machineStatus._isBldAtk = (System.Convert.ToInt32(_isLeft) + 1);
			
			_layerTemp = _machineStatus.gameObject.layer;
			_machineStatus.gameObject.layer = 29;
		}

		_gom.name = "BLT_" + _machineStatus.gameObject.name;

		float _a = _wepSize[0];

		_gom.transform.localScale = new Vector3(_a,_a,_a);
		
		// Launch velocity is muzzle forward × speed plus machine velocity: speed 100 while moving
		// 20 forward gives 120.
		Vector3 _Kakudo = _mouse[0].TransformDirection(Vector3.forward) * _wepSpd[0] + _myRigid.velocity;
		Debug.DrawRay(_mouse[0].transform.position,_Kakudo,Color.magenta,3.0f);

		bulletSystem _bulltet_script = _gom.GetComponent<bulletSystem>();
		// Trap shots get their velocity straight on the rigidbody with a zero start vector and
		// record the muzzle position. Blade shots follow the muzzle and are kept in _bladeBullet
		// so an early release can destroy them.
		if(_wepType == 1){
			Rigidbody _bulltet_Rigid = _gom.GetComponent<Rigidbody>();
			_bulltet_Rigid.AddForce(_Kakudo,ForceMode.VelocityChange);
			_bulltet_script._wepHomingable = _wepHomingable;
			_bulltet_script._wepLockonable = _wepLockonable;
			_bulltet_script._startVec = Vector3.zero;
			_bulltet_script._trpLockPos = _mouse[0].position;

			if(_wepSpBullet == 1){
				_bulltet_script._isGrenade = true;
			}
			
		}else if(_wepType == 2){
			_bulltet_script._myRigid = _machineStatus.gameObject.GetComponent<Rigidbody>();
			_bulltet_script._parentTransform = _mouse[0].transform;
			_bulltet_script._startVec = _myRigid.velocity;
			
			_bladeBullet = _gom;
		}else{
			_bulltet_script._wepHomingable = _wepHomingable;
			_bulltet_script._wepLockonable = _wepLockonable;
			_bulltet_script._startVec = _Kakudo;
			
			
			if(_wepSpBullet == 1){
				_bulltet_script._isGrenade = true;
			}
			
		}
		
		_bulltet_script._deathTime = _wepLifetime[0];
		_bulltet_script._startSpd = _Kakudo.magnitude;
		_bulltet_script._wepType = _wepType;
		
		_bulltet_script._mass = _wepBulletWeight[0];
		_bulltet_script._errBst = _errBst;
		_bulltet_script._errDam = _errDam;
		_bulltet_script._errOr = _errOr;


		if(_sender._pv.isSceneView == false){
			_bulltet_script._owner = _sender._pv.owner;
		}

		if(_isCPU == true){
			// CPU power is pow + round(pow × (level × 0.1 − 1.5) × 0.5), capped at pow. Example,
			// pow 1000: level 5 gives 500, level 15 gives 1000, and level 20 gives 1250, capped to
			// 1000.
			_bulltet_script._wepPow =  Mathf.RoundToInt(_wepPow[0] * ((_machineStatus._aiMaster._cpuLevel * 0.1f) - 1.5f) * 0.5f) + _wepPow[0];
			if(_bulltet_script._wepPow > _wepPow[0]){
				_bulltet_script._wepPow = _wepPow[0];
			}

			// CPU shots take the machine's own lock; player shots take the global lock. Either is
			// used only when lock progress has reached 1.
			if(_machineStatus._lockProgress >= 1.0f){
				_bulltet_script._targetObj = _machineStatus._lockTarget;
			}
		}else{
			_bulltet_script._wepPow = _wepPow[0];
			_bulltet_script._myBullet = true;

			if(commonVariables._lockProgress >= 1.0f){
				_bulltet_script._targetObj = commonVariables._lockTarget;
			}

		}
		
		// initBullet runs only after every field above is set.
		_bulltet_script.initBullet();

		//	FIRE EFFECT
		if(config._gBaseQuality == 2){
			GameObject _blank;
			if(_wepType == 2){
				_blank  = Instantiate(Resources.Load("models/bullets/blade01_bomb"), _mouse[0].transform) as GameObject;
				_blank.transform.position = _mouse[0].transform.position;
				_blank.transform.rotation = Quaternion.identity;
			}else{
				_blank  = Instantiate(Resources.Load("effects/wepFlash"), _mouse[0].transform) as GameObject;
				_blank.transform.position = _mouse[0].transform.position;
				_blank.transform.rotation = Quaternion.identity;
			}
		}
		
		//	FLASH & SHAKE

		if(!_isCPU){
			// For player shots only, non-blade bullets move to layer 17. The screen flashes, and
			// shakes in proportion to speed × weight / 2300 (115 × 20 gives 1.0).
			if(_wepType != 2){
				_gom.layer = 17;
			}
			camFlash._flashSw = true;

			if(_wepType != 2){
				float _calcPow = _wepSpd[0] * _wepBulletWeight[0] / 2300.0f;
				camFlash._shakeSw = true;
				camFlash._shakePos = new Vector3(0.0f,0.0f,0.1f * _calcPow);
				camFlash._shakeMagnitude = 1.0f * _calcPow;
			}
		}
	}

	/// <summary>
	/// Rebuilds a shot from sent values without spending heat or energy, rolling errors or adding
	/// effects. The blade branch still starts stage 1, so Update runs the blade sequence on this
	/// client too.
	/// </summary>
	public void fireBulletSync(bool _isCPU,Vector3 _vel,string _targetID,string _eCode){
		GameObject _gom;
		if(_wepType != 2){
			_gom = Instantiate(Resources.Load(_wepBulletName), _mouse[0].position, _mouse[0].rotation) as GameObject;
		}else{
			_gom = Instantiate(Resources.Load(_wepBulletName), _mouse[0].position, _mouse[0].rotation) as GameObject;
			_machineStatus._lockLwep = true;
			_machineStatus._lockRwep = true;
			_bladeProcess = 1;
			_machineStatus._isBldAtk = (System.Convert.ToInt32(_isLeft) + 1);

			_layerTemp = _machineStatus.gameObject.layer;
			_machineStatus.gameObject.layer = 29;
		}
		
		_gom.name = "BLT_" + _machineStatus.gameObject.name;

		float _a = _wepSize[0];

		_gom.transform.localScale = new Vector3(_a,_a,_a);

		// Uses the sender's velocity instead of this client's rigidbody velocity.
		Vector3 _Kakudo = _mouse[0].TransformDirection(Vector3.forward) * _wepSpd[0] + _vel;

		bulletSystem _bulltet_script = _gom.GetComponent<bulletSystem>();
		if(_wepType == 1){
			Rigidbody _bulltet_Rigid = _gom.GetComponent<Rigidbody>();
			_bulltet_Rigid.AddForce(_Kakudo,ForceMode.VelocityChange);
			_bulltet_script._wepHomingable = _wepHomingable;
			_bulltet_script._wepLockonable = _wepLockonable;
			_bulltet_script._startVec = Vector3.zero;
			_bulltet_script._trpLockPos = _mouse[0].position;
			
			if(_wepSpBullet == 1){
				_bulltet_script._isGrenade = true;
			}
			
		}else if(_wepType == 2){
			_bulltet_script._myRigid = _machineStatus.gameObject.GetComponent<Rigidbody>();
			_bulltet_script._parentTransform = _mouse[0].transform;
			_bulltet_script._startVec = _vel;
		}else{
			_bulltet_script._wepHomingable = _wepHomingable;
			_bulltet_script._wepLockonable = _wepLockonable;
			_bulltet_script._startVec = _Kakudo;


			if(_wepSpBullet == 1){
				_bulltet_script._isGrenade = true;
			}
		}
		
		_bulltet_script._deathTime = _wepLifetime[0];
		_bulltet_script._startSpd = _Kakudo.magnitude;
		_bulltet_script._wepType = _wepType;

		_bulltet_script._mass = _wepBulletWeight[0];
		// The target is passed as a name string and the bullet is marked _unLocalBullet, not given
		// an object reference.
		_bulltet_script._unLocalBullet = true;
		if(_sender._pv.isSceneView == false){
			_bulltet_script._owner = _sender._pv.owner;
		}

		if(_isCPU == true){
			_bulltet_script._wepPow =  Mathf.RoundToInt(_wepPow[0] * ((_machineStatus._aiMaster._cpuLevel * 0.1f) - 1.5f) * 0.5f) + _wepPow[0];
			if(_bulltet_script._wepPow > _wepPow[0]){
				_bulltet_script._wepPow = _wepPow[0];
			}

			_bulltet_script._networkTargetID = _targetID;
		}else{
			_bulltet_script._wepPow = _wepPow[0];
			_bulltet_script._myBullet = true;
			_bulltet_script._networkTargetID = _targetID;
		}

		// Error flags come from the first three characters of _eCode, which must be at least three
		// characters long.
		if(_eCode.Substring(0,1) == "1"){
			_bulltet_script._errBst = true;
		}
		if(_eCode.Substring(1,1) == "1"){
			_bulltet_script._errDam = true;
		}
		if(_eCode.Substring(2,1) == "1"){
			_bulltet_script._errOr = true;
		}

		_bulltet_script.initBullet();
	}
}
