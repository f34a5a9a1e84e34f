/*
 * Drives one racing machine around a looped chain of waypoint transforms and turns what it sees
 * into steer, brake, boost and side-boost inputs, for either the local player (autopilot or
 * steering assist) or a CPU rival. Update tracks the current and next waypoints, derives a
 * steering value from dot products and side raycasts, decides braking and boosting, smooths the
 * axes and writes them to machineStatus, and for the player also to commonVariables. FixedUpdate
 * turns those same fields into forces and torque on the rigidbody. Coroutines started in Start
 * load the waypoints once, recompute physics parameters every 0.2–0.6 s, and for CPUs adjust a
 * speed-saving level by AI character. Update's race logic reads _nextTarget and _cruiseContainer,
 * so the waypoint coroutine has to finish before race status reaches 2.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Per-machine controller that holds its own timers and derived physics values, and shares inputs
/// through machineStatus and commonVariables.
/// </summary>
public class autoCruise : MonoBehaviour {

	/// <summary>
	/// When true and autopilot is off, only a steering hint is passed to movingPlayer.
	/// </summary>
	public bool _enabledAssistCruise;
	/// <summary>
	/// Chooses the player path (playerParameter energy, commonVariables outputs) over the CPU path
	/// (machineStatus energy and outputs).
	/// </summary>
	public bool _isMine;
	/// <summary>
	/// Lets a CPU turn override on once its gauge is full and it wants to boost.
	/// </summary>
	public bool _pUseOverride;
	/// <summary>
	/// Waypoint index to start from; above 0 it also teleports the machine to that waypoint.
	/// </summary>
	public int _startPosition;
	/// <summary>
	/// Gates all input generation in Update and all force application in FixedUpdate; it is forced
	/// on once the goal is reached.
	/// </summary>
	public bool _enebledAutocruise = true;

	/// <summary>
	/// Scales the random offset rolled for each new waypoint; course 4 resets it to 1.
	/// </summary>
	public float _pAccuracy=4f;
	/// <summary>
	/// Percent of max energy needed to start a boost, e.g. 80 with max 200 needs 160.
	/// </summary>
	public float _pBstEn=80f;
	/// <summary>
	/// Widens the steering window for boosting: boost is allowed while |angleVal| &lt; 0.31 × this
	/// value.
	/// </summary>
	public float _pBstPriority=1.1f;
	/// <summary>
	/// Percent of max energy needed to fire a side boost.
	/// </summary>
	public float _pSidebstEn=60f;
	/// <summary>
	/// Scales the braking-distance test and both cornering-brake thresholds; course multipliers
	/// change it once at start.
	/// </summary>
	public float _pBrake=0.9f;

	/// <summary>
	/// Picks the branch in characterProcess (2, 3 or 4); value 3 also forces braking in the first 5
	/// s of racing time.
	/// </summary>
	public int _pAiCharacter=1;	
	/// <summary>
	/// Feeds _levelValue in the parameter coroutines; turn behaviour only runs at 2 or above.
	/// </summary>
	public float _cpuLevel=2f;	

	public chkPointReceiver _chkPR;

	public Rigidbody myRigid;
	public attitudeControl _attitudeCtrl;
	public movingPlayer _movingPlayer;

	autoCruiseTargetsContainer _cruiseContainer;

	/// <summary>
	/// _currentPos is the waypoint last reached and _nextPos the one being driven to; they are
	/// equal for one frame after an advance, which triggers getTarget.
	/// </summary>
	int _currentPos;
	int _nextPos;
	int _backPos;

	/// <summary>
	/// Last valid waypoint index, used to wrap back to 0.
	/// </summary>
	int _maxPos;

	Transform _nextTargetOrigin;
	Transform _nextTarget;

	Vector3 _nextPosition;


	/// <summary>
	/// Respawn point for returns; always the waypoint before _nextTarget.
	/// </summary>
	public Transform _lastTarget;
	Transform _2nextTarget;

	Vector3 _2nextPosition;

	float _curveValue;

	Vector3 _posRnd;

	public LayerMask _mask;
	public machineStatus _machineStatus;
	public LayerMask _trapMask;
	public buildMachine _buildMachine;

	/// <summary>
	/// 0 allows boost, 1 blocks boost, 2 blocks boost and forces braking.
	/// </summary>
	int _savingSpdLevel;

	/// <summary>
	/// Derived values, overwritten by paramCalcPlayer or paramCalcCPU on every pass.
	/// </summary>
	float _weightCoe;
	float _energyRecovery;
	float _acceleration;
	float _cornering;
	float _boostAcceleration;
	float _boostConsumption;

	/// <summary>
	/// Blocks new boosts; once boost is off it releases after 3.5 s.
	/// </summary>
	bool _bstLock = false;
	/// <summary>
	/// Ramps from 0 to 1 after the first 0.3 s of boost and scales the boost force.
	/// </summary>
	float _bstAccelTimer;
	/// <summary>
	/// Time since the current boost began; 0 marks "not boosting", which makes the next boost play
	/// its start sound.
	/// </summary>
	float _bstDelayTimer;

	float _bstLockTimer;
	/// <summary>
	/// Keeps the boost branch running for 1.5 s after a boost starts, even if _boostBtn drops.
	/// </summary>
	float _bstKeepTimer;

	float _sideBoostAcceleration;
	float _sideBoostConsumption;

	/// <summary>
	/// Side-boost cooldown; FixedUpdate sets the timer to 1 after firing, and a new side boost is
	/// only requested while it is below 0.2.
	/// </summary>
	bool _sideBstLock = false;
	float _sideBstLockTimer;

	float _currentDist;
	float _backDist;

	float _maxSpeed;
	float _boostForce;


	/// <summary>
	/// Raw axes set by the AI logic; the _d pair below are their smoothed copies sent out.
	/// </summary>
	float _xAxis;
	float _yAxis;


	float _xAxis_d;
	float _yAxis_d;

	/// <summary>
	/// Side-boost direction, ±1, toward the side with more clearance.
	/// </summary>
	float _LR;

	bool _boostBtn;
	bool _sideBoostBtn;


	/// <summary>
	/// Left ray distance minus right ray distance, each capped at 100; positive means more room on
	/// the left.
	/// </summary>
	float _rayRatio;

	float _levelValue;

	public GameObject _playerModelBase;
	/// <summary>
	/// Current yaw in degrees of the model base during the turn animation.
	/// </summary>
	float _turnTmp=0f;
	float _turnTimer;

	public battleSoundsController _sound;

	//失速判定
	bool _breakingMe;
	//リターンシステム
	public statusManagement _sManage;
	public GameObject _rayStart;
	public bool _forceReturnFlag;
	/// <summary>
	/// While positive after a return, velocity is held at zero every frame; 3 s for a normal
	/// return, 1 s for a forced one.
	/// </summary>
	float _returnLockTimer=0f;
	public UnityEngine.UI.Text debugText;

	// Use this for initialization
	void Start () {
		// Waypoints load in parallel with parameter calculation; the player recalculates at once,
		// CPUs wait for their machine build.
		StartCoroutine(getCoursePoints());


		_sideBstLock = false;
		_sideBstLockTimer=0f;

		_bstLock = false;
		_bstLockTimer=0f;
		_bstAccelTimer=0f;
		_bstDelayTimer=0f;


		if(_isMine){
			StartCoroutine(paramCalcPlayer());
		}else{
			StartCoroutine(paramCalcCPU());
			StartCoroutine(characterProcess());

		}


	}

	void Update () {

		// After the goal the autopilot takes over control.
		if(commonVariables._goalMe){
			Debug.Log("#_goalMe true");
			_enebledAutocruise = true;
		}

		//ゴール後、ロック
		if(commonVariables._cv_raceStatus == 4){
			// Freezes and mutes the machine and removes this component; the rest of this Update
			// still runs for this frame.
			myRigid.isKinematic = true;
			_sound._bstLoop.volume = 0;
			_sound._cuizeSnd.volume = 0;
			Destroy(this);
		}

		if(commonVariables._cv_raceStatus >= 2){
			getTarget();

			// Distances to the next waypoint and to the one last reached decide when to advance.
			_currentDist = Vector3.Distance(transform.position,_nextTarget.position);
			_backDist = Vector3.Distance(transform.position,_cruiseContainer._cruiseTargets[_currentPos].position);

			// Advances when the next waypoint is nearer than the current one or within 100 units,
			// e.g. 80 ahead and 150 behind moves on.
			if(_currentDist < _backDist || _currentDist <100f){
				_backPos = _currentPos;
				_currentPos = _nextPos;
			}

			// A return fires on the player's button (when not paused and not locked), when more
			// than 500 units from the next waypoint, or when forced.
			if((cInput.GetButtonDown("rep") && _isMine && commonVariables._isPause == false && _returnLockTimer <= 0 )||(_currentDist > 500f || _forceReturnFlag)){
				transform.rotation = Quaternion.identity;
				// On course 4 the up vector flips on even laps and there is no height lift; other
				// courses respawn 10 units above the waypoint.
				if(commonVariables._currentCourseNumber == 4){
					if(_chkPR._currentLap % 2 == 0){
						transform.position = new Vector3(_lastTarget.position.x,_lastTarget.position.y,_lastTarget.position.z);
						transform.rotation = Quaternion.LookRotation((_nextTarget.position - transform.position),_lastTarget.transform.TransformDirection(-Vector3.up));

					}else{
						transform.position = new Vector3(_lastTarget.position.x,_lastTarget.position.y,_lastTarget.position.z);
						transform.rotation = Quaternion.LookRotation((_nextTarget.position - transform.position),_lastTarget.transform.TransformDirection(Vector3.up));					
					}
				}else{
					transform.position = new Vector3(_lastTarget.position.x,_lastTarget.position.y + 10f,_lastTarget.position.z);
					transform.rotation = Quaternion.LookRotation((_nextTarget.position - transform.position),_lastTarget.transform.TransformDirection(Vector3.up));
				}


				// A forced return gets a shorter freeze than a manual one.
				_returnLockTimer=3f;
				if(_forceReturnFlag){
					_returnLockTimer=1f;
				}
				_forceReturnFlag = false;
				if(_isMine){
					vanishHex._forceHexEffect = true;
				}
			}
			if(_returnLockTimer > 0f){
				_returnLockTimer -= Time.deltaTime;
				// Zeroing both velocities every frame keeps the machine still at the respawn point
				// until the timer runs out.
				myRigid.velocity =Vector3.zero;
				
				myRigid.angularVelocity = Vector3.zero;

				if(_returnLockTimer <0f){
					_returnLockTimer = 0f;
				}
			}
			if(_isMine){
				// Shares the freeze countdown through commonVariables for the player only.
				commonVariables._returnTimer = _returnLockTimer;
			}
		}

		if(commonVariables._cv_raceStatus >= 2){//レース開始以降
			if(_enebledAutocruise || _enabledAssistCruise){
				if(_nextTarget != null){
					_nextPosition = new Vector3(_nextTarget.position.x,_nextTarget.position.y,_nextTarget.position.z);
					_2nextPosition = new Vector3(_2nextTarget.position.x ,_2nextTarget.position.y ,_2nextTarget.position.z );
				}

				Vector3 right = transform.TransformDirection(Vector3.right);


				Debug.DrawRay(_rayStart.transform.position,right*300, Color.yellow);


				Vector3 targetDir = _nextPosition - transform.position;
				Debug.DrawRay(_rayStart.transform.position, targetDir.normalized*300, Color.white);
				
				// Dot of the right vector with the target direction: positive when the waypoint is
				// on the right, e.g. 30° right gives 0.5.
				float angle = Vector3.Dot(right,targetDir.normalized);			

				Vector3 targetDir2 = _2nextPosition - transform.position;
				Debug.DrawRay(_rayStart.transform.position, targetDir2.normalized*300, Color.white);
				
				float angle2 = Vector3.Dot(right,targetDir2.normalized);			

				// Averaging the next and second-next waypoints makes the machine start turning
				// early for the coming bend.
				float angleVal = (angle+angle2) /2;

				

				float[] dist = new float[2];
				RaycastHit[] hit = new RaycastHit[2];
				// Side rays reach up to 100 units; a miss counts as 100, so open space reads as
				// maximal clearance.
				if (Physics.Raycast(_rayStart.transform.position, transform.TransformDirection(Vector3.left), out hit[0], 100 ,_mask.value)){ 
				
					dist[0] = hit[0].distance;
				}else{
					dist[0] = 100;
				}
				if (Physics.Raycast(_rayStart.transform.position, transform.TransformDirection(-Vector3.left), out hit[1], 100 ,_mask.value)){ 
				
					dist[1] = hit[1].distance;
				}else{
					dist[1] = 100;
				}

				_rayRatio = dist[0] - dist[1];

				// Steering is the signed square of angleVal times 30, so 0.1 gives 0.3 and 0.2
				// gives 1.2, clamped to 1. It only updates when the side the car steers toward is
				// not more than 20 units tighter; otherwise the previous value stays.
				if(angleVal < 0f){
					if(_rayRatio > -20){
						_xAxis = angleVal * angleVal * Mathf.Sign(angleVal) * 30;			
					}
				}else{
					if(_rayRatio < 20){
						_xAxis = angleVal * angleVal * Mathf.Sign(angleVal) * 30;			
					}
				}
				if(_xAxis > 1f){
					_xAxis = 1f;
				}else if(_xAxis < -1f){
					_xAxis = -1f;
				}

				// The assist hint is the full angle under override and two thirds of it otherwise.
				if(_enabledAssistCruise){
					if(_machineStatus._enabledOverride){
						_movingPlayer._assistCruiseVal = angleVal;
					}else{
						_movingPlayer._assistCruiseVal = angleVal /1.5f;
					}
				}else{
					_movingPlayer._assistCruiseVal = 0f;
				}
					
				if(_enebledAutocruise){
					//Breaking

					Vector3 _driftVector = new Vector3(0f,0.1f,0.9f);

					RaycastHit rayHit2 = new RaycastHit();
					float distHit2;
					Vector3 _targetVect;


					// Above 100 speed the probe follows the actual travel direction; slower, it
					// follows a forward vector tilted slightly up.
					if(_machineStatus._currentVelocity > 100f){

						_targetVect =myRigid.velocity.normalized;
					}else{
						_targetVect = transform.TransformDirection(_driftVector);
					}

					if (Physics.Raycast(_rayStart.transform.position, _targetVect, out rayHit2 , 800 ,_mask.value)){
						
						distHit2 = rayHit2.distance;
						Debug.DrawRay(_rayStart.transform.position, transform.TransformDirection(new Vector3(0f,0.1f,0.9f)) * 800, Color.yellow);

					} else {
						distHit2 = 800;						
						Debug.DrawRay(_rayStart.transform.position, transform.TransformDirection(new Vector3(0f,0.1f,0.9f)) * 800, Color.black);
					}					

					float spd = _machineStatus._currentVelocity;

					// Braking distance grows with mass and speed: mass 100 at speed 200 gives
					// (20+200)/1.3 ≈ 169. With _levelValue 1.1 and _pBrake 0.9 it brakes when the
					// obstacle is closer than about 138.
					float brake = (myRigid.mass * spd / 1000f + spd)/1.3f;

					_yAxis = 0;

					if(_savingSpdLevel == 2){
						_yAxis = -1;
					}
					if(distHit2 * _levelValue < brake * _pBrake){
						_yAxis = -1;			
					}

					// Brakes for a bend when the angle passes a threshold that shrinks as
					// cornering rises, and only above a speed that grows with cornering.
					if(Mathf.Abs(angleVal) > 0.52f * _pBrake *  (2 -_cornering ) && _machineStatus._currentVelocity > _pBrake * _cornering * 100f * _levelValue){
						_yAxis = -1;
					}

					// Any angle above 0.77 always brakes.
					if(Mathf.Abs(angleVal) > 0.77f){
						_yAxis = -1;
					}

					// Below this speed floor braking is cancelled whatever decided it, e.g. mass
					// 1000 gives 100; mass 1700 or more gives 30.
					float minSpd = 200f - myRigid.mass*0.1f;
					if(minSpd< 30f){
						minSpd = 30f;
					}

					if(spd < minSpd){
						_yAxis = 0f;
					}

					// Runs after the speed floor, so the startup brake for character 3 holds even
					// at low speed.
					if(_isMine == false && _pAiCharacter == 3 && _chkPR._racingTime < 5){
						_yAxis = -1f;
					}


					if(_isMine){
						// Regeneration only runs while below max, so one frame can overshoot max
						// slightly.
						if(playerParameter._maxEnergy > playerParameter._currentEnergy){
							playerParameter._currentEnergy += Time.deltaTime * _energyRecovery;
						}
					}else{
						if(_machineStatus._maxEnergy > _machineStatus._currentEnergy){
							_machineStatus._currentEnergy += Time.deltaTime * _energyRecovery ;
						}
					}


					//BOOST
					if(Mathf.Abs(angleVal) <0.31f * _pBstPriority  && _yAxis >= 0f && _savingSpdLevel == 0){

						if(_isMine){
							if(_pBstEn * 0.01f * playerParameter._maxEnergy <= playerParameter._currentEnergy && _bstLock == false ){
								_boostBtn = true;
							}
						}else{
							if(_pBstEn * 0.01f * _machineStatus._maxEnergy <= _machineStatus._currentEnergy  && _bstLock == false ){
								_boostBtn = true;
							}
						}

					}else{
						// Override keeps an earlier boost request held even when it drifts off
						// alignment.
						if(_machineStatus._enabledOverride == false){
							_boostBtn = false;
						}				
					}

					//CPU被弾時のブーストオン

					if(_isMine == false){
						// A CPU that has been hit boosts away when it has more than 50 energy and
						// is not braking.
						if(_bstLock == false && _machineStatus._currentEnergy > 50f && _machineStatus._isBldAtk > 0 && _yAxis >= 0f){
							_boostBtn = true;
						}
					}



					//強制オーバード
					if(_isMine == false ){
						// CPU override turns on only at a full gauge while a boost is wanted,
						// turns off when the gauge empties, and forces boosting while on.
						if(_pUseOverride &&_breakingMe == false && _sManage._errOrTimer == 0){

							if(_machineStatus._currentOrGage >= 100f){

								if(_boostBtn){
									_machineStatus._enabledOverride = true;
								}
							}else if(_machineStatus._currentOrGage <= 0f){
								_machineStatus._enabledOverride = false;
							}

							if(_machineStatus._enabledOverride){
								_boostBtn = true;
							}
						}
					}

					// The error boost timer blocks boosting unless override is active.
					if(_machineStatus._enabledOverride == false){
						if(_sManage._errBstTimer >0){
							_boostBtn = false;
						}
					}

					// A turned-around machine never boosts.
					if(_machineStatus._isTurned){
						_boostBtn = false;
					}

					//BOOST-START
					if(_boostBtn || _bstKeepTimer >0){
						// The first frame of a boost plays the start sound and arms the 1.5 s keep
						// timer; both depend on _bstDelayTimer being 0.
						if(_bstDelayTimer == 0){
							_sound._bstStart.Play();
							_bstKeepTimer = 1.5f;
						}


						_bstDelayTimer += Time.deltaTime;

						// Force ramps in only after 0.3 s, and FixedUpdate applies boost force
						// only after 0.5 s.
						if(_bstDelayTimer >0.3f){
							_bstAccelTimer += Time.deltaTime ;
						}

						if(_bstAccelTimer > 1f){
							_bstAccelTimer = 1f;
						}

						_bstKeepTimer -= Time.deltaTime;
						if(_bstKeepTimer < 0f){
							_bstKeepTimer = 0f; 
						}

						//ブースト継続エネルギーチェック
						if(_isMine){
							// Boost stops below 10% of max energy; energy is not drained while
							// override is on.
							if(0.1f * playerParameter._maxEnergy > playerParameter._currentEnergy){
								_boostBtn = false;
								_bstKeepTimer = 0;
							}
							if(commonVariables._enabledOverride == false){
								playerParameter._currentEnergy -= _boostConsumption * Time.deltaTime ;
							}
						}else{
							if(0.1f * _machineStatus._maxEnergy > _machineStatus._currentEnergy && !_machineStatus._enabledOverride){
								_boostBtn = false;
								_bstKeepTimer = 0f;
							}
							if(_machineStatus._enabledOverride == false){
								_machineStatus._currentEnergy -= _boostConsumption * Time.deltaTime ;
							}
						}

					}else{
						// Resetting both timers re-arms the start sound and the ramp for the next
						// boost.
						_bstAccelTimer = 0f;
						_bstDelayTimer = 0f;
					}




					//BOOST-LOCK
					if(_bstLock && _boostBtn == false ){
						// The lock only counts down while boost is off.
						_bstLockTimer += Time.deltaTime;
						if(_bstLockTimer >3.5f){
							_bstLockTimer = 0;
							_bstLock = false;
						}
					}

					//ターン動作
					if(_machineStatus._isTurnStart == false && _cpuLevel >= 2f && _isMine == false){
						if(_machineStatus._lockTargetBehind != null && _machineStatus._lockTarget == null	&& _boostBtn == false ){
							if(_machineStatus._isTurned == false){
								_turnTimer += Time.deltaTime;
								if(_turnTimer > 1f){
									_turnTimer = 0f;
									_machineStatus._isTurnStart = true;
								}
							}
						}else if(_machineStatus._lockTarget == null && _machineStatus._isTurned  || _boostBtn == true ){
							if(_machineStatus._isTurned == true){
								_turnTimer += Time.deltaTime;
								if(_turnTimer > 1f){
									_turnTimer = 0f;
									_machineStatus._isTurnStart = true;
								}
							}
						}
					}

					if(_machineStatus._isTurnStart){
						if(_machineStatus._isTurned == false){
							// The yaw eases toward 184 at rate 5/s and finishes at 178; aiming
							// past the end keeps the approach from stalling short of it, e.g. from
							// 0 at dt 0.02 the first step is 18.4. Finishing swaps the rear target
							// into the front slot.
							if(_turnTmp >= 178f){
								_machineStatus._isTurnStart = false;
								_machineStatus._isTurned = true;
								_machineStatus._lockTarget = _machineStatus._lockTargetBehind;
								_machineStatus._lockTargetBehind = null;
							}else{
								_turnTmp += (184f - _turnTmp) * 5f*  Time.deltaTime;
								_playerModelBase.transform.localRotation = Quaternion.Euler(0,_turnTmp,0);
							}
						}else{
							// The return eases toward -4 and finishes at 2, for the same reason.
							if(_turnTmp <= 2f){
								_machineStatus._isTurnStart = false;
								_machineStatus._isTurned = false;
							}else{
								_turnTmp += ( -4f - _turnTmp) * 5f *  Time.deltaTime;
								_playerModelBase.transform.localRotation = Quaternion.Euler(0,_turnTmp*-1f,0);
							}
						}
					}

					//Side-BOOST
					if(_attitudeCtrl.gndOutHit){
						if(_sideBstLockTimer < 0.2f){
							if(_sideBoostBtn == false){
								_LR =  Mathf.Sign(_rayRatio) * -1f;
							}						

							if(_isMine){
								if(_pSidebstEn * 0.01f * playerParameter._maxEnergy <= playerParameter._currentEnergy ){
									_sideBoostBtn = true;
								}
							}else{
								if(_pSidebstEn * 0.01f * _machineStatus._maxEnergy <= _machineStatus._currentEnergy){
									_sideBoostBtn = true;
								}
							}
						}else{
							_sideBoostBtn = false;
						}
					}	

					bool _trapFlag= false;
					RaycastHit rayHit3 = new RaycastHit();
					// A short 30-unit ray on the trap layer treats any hit body heavier than 25 as
					// an obstacle to dodge, using the same side-boost rules.
					if (Physics.Raycast(_rayStart.transform.position, transform.TransformDirection(new Vector3(0f,0.1f,0.9f)), out rayHit3, 30 ,_trapMask.value) ){
						if(	rayHit3.rigidbody.mass > 25f){
							_trapFlag = true;
						}
					}

					if(_trapFlag){
						if(_sideBstLockTimer < 0.2f){
							if(_sideBoostBtn == false){
								_LR =  Mathf.Sign(_rayRatio) * -1f;
							}						

							if(_isMine ? _pSidebstEn * 0.01f * playerParameter._maxEnergy <= playerParameter._currentEnergy : _pSidebstEn * 0.01f * _machineStatus._maxEnergy <= _machineStatus._currentEnergy){
								_sideBoostBtn = true;
							}
						}else{
							_sideBoostBtn = false;
						}
					}

					if(_sideBstLock){
						// While the lock flag is set the timer counts up to 1 and then clears;
						// otherwise it decays toward 0, which reopens side boosting below 0.2.
						_sideBstLockTimer += Time.deltaTime;
						if(_sideBstLockTimer >1f){
							_sideBstLockTimer = 0f;
							_sideBstLock = false;
						}
					}else if(_sideBstLockTimer >0){

							_sideBstLockTimer-= Time.deltaTime;
							if(_sideBstLockTimer <0){
								_sideBstLockTimer = 0f;
							}
					
					}
					
				}
			}
		}

		//ゴール
		if(commonVariables._cv_raceStatus == 4){
			// Puts the model upright and clears the shown freeze time at the goal.
			_playerModelBase.transform.localRotation = Quaternion.identity;
			commonVariables._returnTimer = 0f;
		}

		if(_enebledAutocruise){
			// Exponential smoothing at rate 2/s: from 0 toward 1 at dt 0.02 moves 0.04 in the
			// first frame.
			_xAxis_d += (_xAxis - _xAxis_d) * 2f * Time.deltaTime;
			_yAxis_d += (_yAxis - _yAxis_d) * 2f * Time.deltaTime;



			if(_isMine){
				// The player's inputs go out through commonVariables and are then mirrored into
				// machineStatus; CPU inputs go straight to machineStatus.
				commonVariables._xAxis = _xAxis_d;
				commonVariables._yAxis = _yAxis_d;
				commonVariables._sbstLR = _LR;
				commonVariables._enabledSbst = _sideBoostBtn;
				commonVariables._enabledBst= _boostBtn;
				_machineStatus._xAxis = commonVariables._xAxis;
				_machineStatus._yAxis = commonVariables._yAxis;
				_machineStatus._sbstLR = commonVariables._sbstLR;
				_machineStatus._enabledSbst = commonVariables._enabledSbst;
				_machineStatus._enabledBst = commonVariables._enabledBst;
			}else{
				_machineStatus._xAxis = _xAxis_d;
				_machineStatus._yAxis = _yAxis_d;
				_machineStatus._sbstLR = _LR;
				_machineStatus._enabledSbst = _sideBoostBtn;
				_machineStatus._enabledBst= _boostBtn;
			}

		}
	}

	/// <summary>
	/// Runs only on the frame after Update has advanced _currentPos onto _nextPos. It picks the
	/// next and second-next waypoints with wrap-around: with _maxPos 9 and _currentPos 8, next is 9
	/// and second-next 0; at 9 they become 0 and 1.
	/// </summary>
	void getTarget(){
		if(_currentPos == _nextPos){

			//targets
			if(_currentPos == _maxPos){
				_lastTarget = _nextTarget;
				_nextTarget = _cruiseContainer._cruiseTargets[0];
				_nextPos = 0;
			}else{
				_lastTarget = _nextTarget;
				_nextTarget = _cruiseContainer._cruiseTargets[_currentPos +1];
				_nextPos = _currentPos +1;
			}

			if(_currentPos == _maxPos){
				_2nextTarget = _cruiseContainer._cruiseTargets[1];
			}else if(_currentPos + 1 == _maxPos){
				_2nextTarget = _cruiseContainer._cruiseTargets[0];
			}else{
				_2nextTarget = _cruiseContainer._cruiseTargets[_currentPos +2];
			}


			// Rolls a new random offset for each waypoint, smaller at higher _levelValue.
			_posRnd = Random.insideUnitSphere * _pAccuracy / _levelValue;
		}
	}

	void FixedUpdate(){
		if(commonVariables._cv_raceStatus >= 2 && _enebledAutocruise){
			if(_breakingMe == false){
				// Uses the raw _yAxis, not the smoothed one, so forward drive and braking (below
				// -0.5) are exclusive.
				if(_yAxis >= -0.5f){		
		
					if(_boostBtn == false){
						if(_maxSpeed >  _machineStatus._currentVelocity ){
							// Force is scaled by mass, so the resulting acceleration does not
							// depend on weight; thrust stops at _maxSpeed.
							myRigid.AddForce(transform.TransformDirection(Vector3.forward) * _acceleration * myRigid.mass  * adjustValue._adj_acceleration);
						}

						_sound._cuizeSnd.volume = _machineStatus._currentVelocity / 200f* (config._sSEvol * 0.1f);
						_sound._bstLoop.volume = 0f;

					}else{

						float spd = _machineStatus._currentVelocity;
						// Drag on the boost grows with the square of speed but is capped at half
						// of _boostForce.
						float bstDecay = spd * spd * adjustValue._adj_bstDecay;
						if(bstDecay > _boostForce/2f){
							bstDecay = _boostForce/2f;
						}

						// Full boost force starts only after 0.5 s and is scaled by the 0–1 ramp;
						// before that normal thrust applies.
						if(_bstDelayTimer > 0.5f){
							myRigid.AddForce(transform.TransformDirection(Vector3.forward) * (_boostAcceleration - bstDecay) * myRigid.mass * adjustValue._adj_bstForce * _bstAccelTimer);
						}else{
							if(_maxSpeed >  _machineStatus._currentVelocity ){
								myRigid.AddForce(transform.TransformDirection(Vector3.forward) * _acceleration * myRigid.mass * adjustValue._adj_acceleration);
							}
						}

						_sound._cuizeSnd.volume = 0f;
						// The boost loop fades in as _bstDelayTimer grows.
						_sound._bstLoop.volume = _bstDelayTimer * (config._sSEvol * 0.1f);

					}
				}

				if(_sideBstLock == false){
					if(_sideBoostBtn){
						// One impulse per request: the button clears and the cooldown is set to 1
						// right after, and energy is charged as consumption times the step time.
						myRigid.AddForce(transform.TransformDirection(Vector3.right) * _sideBoostAcceleration * myRigid.mass * _LR * adjustValue._adj_sideBstForce * 2f, ForceMode.Impulse);
						_sound._sbstSnd.Play();
						if(_isMine){
							playerParameter._currentEnergy -= _sideBoostConsumption * Time.deltaTime ;
						}else{
							if(_machineStatus._enabledOverride == false){
								_machineStatus._currentEnergy -= _sideBoostConsumption * Time.deltaTime;
							}
						}
						_sideBoostBtn = false;
						_sideBstLockTimer = 1f;
					}
				}

				float adjZ =1f;

				if(_machineStatus._enabledOverride){
					adjZ = 1.75f;
				}

				// Yaw torque follows the raw steering value, with 1.75× authority under override.
				myRigid.AddTorque(transform.TransformDirection(Vector3.up) * _cornering * myRigid.mass * _xAxis * adjustValue._adj_cornering * adjZ * 1.45f);

				if(_yAxis < -0.5f){
					// Equals -_yAxis, so full braking at -1 gives 1.
					float zandaka = 1f- (1f +_yAxis );

					if(_isMine){
						myRigid.AddForce(-myRigid.velocity.normalized * 1600f * adjustValue._adf_brake * zandaka * _machineStatus._brakingCoe);
					}else{

						myRigid.AddForce(-myRigid.velocity.normalized * 1800f * adjustValue._adf_brake * zandaka * _machineStatus._brakingCoe*_levelValue);
					}

					// The brake sound plays only on the first braking step, tracked through
					// _animBrake.
					if(_machineStatus._animBrake == false){
						_sound._brakeSnd.volume = _machineStatus._currentVelocity / 300f* (config._sSEvol * 0.1f);	
						_sound._brakeSnd.Play();
					}
						

					_machineStatus._animBrake = true;
					_sound._cuizeSnd.volume = _machineStatus._currentVelocity / 200f* (config._sSEvol * 0.1f);
					_sound._bstLoop.volume = 0f;
				}else{
					_machineStatus._animBrake = false;
				}

				if(_sideBstLock == false && _sideBstLockTimer <= 0){
					// With no side boost in progress, an impulse against the sideways part of the
					// velocity cancels drift.
					Vector3 _localVector = transform.InverseTransformDirection(myRigid.velocity);
					myRigid.AddForce(transform.TransformDirection(Vector3.left) * _localVector.x * 800, ForceMode.Impulse);
				}

				if(_machineStatus._enabledOverride){
					// Damps spin each step, harder under override.
					myRigid.angularVelocity *= 0.7f;
				}else{
					myRigid.angularVelocity *= 0.8f;
				}

				// When the side clearances differ by more than 7, a force proportional to the
				// difference pushes toward the roomier side.
				if(Mathf.Abs(_rayRatio)>7f){
					myRigid.AddForce(transform.TransformDirection(Vector3.left) * _rayRatio * myRigid.mass * 3.0f);
				}

			}

			//失速判定
			if(_machineStatus._currentHealth <= 0 && _machineStatus._enabledOverride == false){
				myRigid.velocity = Vector3.zero;
				myRigid.angularVelocity = Vector3.zero;
				_breakingMe = true;
			}else{
				_breakingMe = false;
			}

		}
	}


	/// <summary>
	/// Runs every 0.2 s for CPUs only; character values other than 2, 3 and 4 leave _savingSpdLevel
	/// unchanged.
	/// </summary>
	IEnumerator characterProcess(){
		while(true){
			yield return new WaitForSeconds(0.2f);

			//Guardian
			if(_pAiCharacter == 2){
				// 9999 stands for "no target" so both range checks fail and the level returns to
				// 0.
				float tgDist = 9999f;
				if(_machineStatus._lockTarget != null){
					tgDist = Vector3.Distance(_machineStatus._lockTarget.transform.position,this.gameObject.transform.position);
				}

				// Saves speed only before the last lap and while _chkPR._currentPos is below 50;
				// e.g. with range 100 a target at 55 gives level 2 and one at 70 gives level 1.
				if(tgDist < _machineStatus._lockonRange * 0.6f  && _chkPR._currentLap < commonVariables._maxLap && _chkPR._currentPos < 50){
					_savingSpdLevel = 2;
				}else if(tgDist < _machineStatus._lockonRange * 0.8f  && _chkPR._currentLap < commonVariables._maxLap && _chkPR._currentPos < 50){
					_savingSpdLevel = 1;
				}else{
					_savingSpdLevel = 0;
				}
			}
			//Jammer
			else if(_pAiCharacter == 3){
				if(_chkPR._racingTime < 5){
					// Update also forces this brake every frame, so it holds between ticks.
					_yAxis = -1f;
				}
			}

			//Knight
			else if(_pAiCharacter == 4){
				
				if(_machineStatus._lockTarget != null){
					float tgDist = Vector3.Distance(_machineStatus._lockTarget.transform.position,this.gameObject.transform.position);
					// A target ahead within 35% of lock range, or one behind within 60%, sets
					// level 1; this character never reaches level 2.
					if(tgDist < _machineStatus._lockonRange * 0.35f ){
						_savingSpdLevel = 1;
					}else{
						_savingSpdLevel = 0;
					}
				}else if(_machineStatus._lockTargetBehind != null){
					float tgDist = Vector3.Distance(_machineStatus._lockTargetBehind.transform.position,this.gameObject.transform.position);
					if(tgDist < _machineStatus._lockonRange * 0.6f ){
						_savingSpdLevel = 1;
					}else{
						_savingSpdLevel = 0;
					}
				}else{
					_savingSpdLevel = 0;
				}
			}
		}
	}


	IEnumerator paramCalcPlayer(){

		float _spVal = 0f;
		// Course tweaks multiply the public tuning fields once before the loop.
		if(commonVariables._currentCourseNumber == 1 ){
			
			_pBstPriority *= 1.2f;
			_pBrake *= 0.95f;
		}else if(commonVariables._currentCourseNumber == 2 ){
			
			_pBstPriority *= 1.0f;
			_pBrake *= 1.3f;
		}else if(commonVariables._currentCourseNumber == 3 ){
			
			_pBstPriority *= 1.2f;
			_pBrake *= 1.1f;
		}else if(commonVariables._currentCourseNumber == 4 ){
			
			_pBstPriority *= 1.4f;
			_pBrake *= 1.0f;
			_pAccuracy = 1f;
		}else if(commonVariables._currentCourseNumber == 5 ){
			
			_pBstPriority *= 1f;
			_pBrake *= 0.8f;
			_spVal = -0.06f;
		}else if(commonVariables._currentCourseNumber == 6 ){
			
			_pBstPriority *= 3f;
			_pBrake *= 0.6f;
			_spVal = 0.15f;
		}



		while(true) {

			// For example, level 2 with no course offset gives 1.1 and lvCnv 1.05; level 3 on
			// course 6 gives 0.4+1.1+0.45 = 1.95.
			_levelValue = (_cpuLevel - 2) * 0.4f +1.1f + _spVal *_cpuLevel;
			float lvCnv = 0.5f + _levelValue /2f;

			float _mixWeight = playerParameter._currentWeight + _machineStatus._wepLweight + _machineStatus._wepRweight;

			// Mass is a tenth of the combined machine and weapon weight.
			myRigid.mass = _mixWeight /10f;

			// 2 at zero weight and 1 at max weight; its log10 adds about 90 energy recovery when
			// light and 0 at max.
			_weightCoe = 2f - _mixWeight / playerParameter._maxWeight;

			// Top speed rises with the log of thrust per weight and has a floor of 50; beyond 190
			// half the excess is kept, e.g. 230 becomes 210.
			playerParameter._maxSpeed = Mathf.Log10(playerParameter._thrust*0.3f / ( _mixWeight *2f) * 1200f) * 250f;
			playerParameter._maxSpeed *=lvCnv;

			if(playerParameter._maxSpeed < 50f){
				playerParameter._maxSpeed = 50f;
			}
			if(playerParameter._maxSpeed > 190f){
				playerParameter._maxSpeed = 190f +(playerParameter._maxSpeed - 190f) * 0.5f;
			}


			// Floor of 30; beyond 120 half the excess is kept.
			_acceleration = Mathf.Log10(playerParameter._thrust*90f/_mixWeight) * 200f/ _mixWeight * 9000f + Mathf.Log10(_mixWeight) * 7f ;


			if(_acceleration <30f){
				_acceleration = 30f;
			}
			if(_acceleration > 120f){
				_acceleration = 120f +(_acceleration - 120f) * 0.5f;
			}



			// Cornering is scaled by level and floored at 0; unlike the CPU path, it has no upper
			// cap here.
			_cornering = Mathf.Log10(playerParameter._corneringForce*0.1f / (_mixWeight *2f) * 1200f) * 2.15f;

			_cornering *=_levelValue;
			if(_cornering < 0f){
				_cornering = 0f;
			}



			// Rank adds 10% boost strength per rank, with rank 1 as neutral.
			float _bBonus = _machineStatus._currentRank * 0.1f + 0.9f;
			_boostAcceleration = _boostAcceleration = (Mathf.Log10(playerParameter._boostForce*0.15f * _bBonus) - 1.4f) * 235f - _mixWeight * 0.0027f;
			_boostAcceleration *=lvCnv;

			if(_boostAcceleration <30f){
				_boostAcceleration = 30f;
			}
			if(_boostAcceleration > 170f){
				_boostAcceleration = 170f +(_boostAcceleration - 170f) * 0.5f;
			}


			// Higher rank lowers boost consumption by 0.1 per rank for the player (0.08 for CPUs).
			float _bcBonus = 1.08f - 0.1f * _machineStatus._currentRank;
			_boostConsumption = (playerParameter._boostForce*0.29f + 35f) * _bcBonus;

			_sideBoostAcceleration = Mathf.Log10(playerParameter._sideBoostForce*0.1f / (_mixWeight *3f) * 1500f) * 750f;
			if(_sideBoostAcceleration < 0f){
				_sideBoostAcceleration = 0f;
			}

			// The player applies lvCnv before the soft cap at 150; the CPU applies it after.
			_energyRecovery = Mathf.Log10(_weightCoe) * 300f + Mathf.Log10 (playerParameter._defaultGenerator/19f) * 145f;
			_energyRecovery *=lvCnv;
			if(_energyRecovery > 150f){
				_energyRecovery = 150f +(_energyRecovery - 150f ) *0.5f;
			}


			_sideBoostConsumption = playerParameter._sideBoostForce*0.3f;

			// The player's _maxSpeed and _boostForce are not level-scaled here; the CPU versions
			// are.
			_maxSpeed = playerParameter._maxSpeed;
			_boostForce = playerParameter._boostForce;

			// A random interval keeps recalculations of several machines from landing on the same
			// frame.
			yield return new WaitForSeconds(Random.Range(0.2f,0.6f));

		}
	}


	IEnumerator paramCalcCPU(){

		// A CPU waits 1.5 s and then until its machine build completes, so the stats it reads are
		// set.
		yield return new WaitForSeconds(1.5f);
		while(_buildMachine._isComplete == false){
			yield return null;
		}

		float _spVal = 0f;
		if(commonVariables._currentCourseNumber == 1 ){
			
			_pBstPriority *= 1.2f;
			_pBrake *= 0.95f;
		}else if(commonVariables._currentCourseNumber == 2 ){
			
			_pBstPriority *= 1.0f;
			_pBrake *= 1.3f;
		}else if(commonVariables._currentCourseNumber == 3 ){
			
			_pBstPriority *= 1.2f;
			_pBrake *= 1.1f;
		}else if(commonVariables._currentCourseNumber == 4 ){
			
			_pBstPriority *= 1.4f;
			_pBrake *= 1.0f;
			_pAccuracy = 1f;
		}else if(commonVariables._currentCourseNumber == 5 ){
			
			_pBstPriority *= 1f;
			_pBrake *= 0.8f;
			_spVal = -0.06f;
		}else if(commonVariables._currentCourseNumber == 6 ){
			
			_pBstPriority *= 3f;
			_pBrake *= 0.6f;
			_spVal = 0.15f;
		}

		while(true) {



			_levelValue = (_cpuLevel - 2) * 0.4f +1.1f + _spVal *_cpuLevel;

			float lvCnv = 0.5f + _levelValue /2f;

			float _mixWeight = _machineStatus._currentWeight + _machineStatus._wepLweight + _machineStatus._wepRweight;
			myRigid.mass = _mixWeight / 10f;
			_weightCoe = 2f - _mixWeight / _machineStatus._maxWeight;

			_machineStatus._maxSpeed = Mathf.Log10(_machineStatus._thrust*0.3f / ( _mixWeight *2f) * 1200f) * 250f;
			_machineStatus._maxSpeed *=lvCnv;
			if(_machineStatus._maxSpeed < 50f){
				_machineStatus._maxSpeed = 50f;
			}
			if(_machineStatus._maxSpeed > 210f){
				_machineStatus._maxSpeed = 210f +(_machineStatus._maxSpeed - 210f) * 0.5f;
			}

			_acceleration = Mathf.Log10(_machineStatus._thrust*90f/_mixWeight) * 200f/ _mixWeight * 9000f + Mathf.Log10(_mixWeight) * 7f ;


			if(_acceleration <30f){
				_acceleration = 30f;
			}
			if(_acceleration > 120f){
				_acceleration = 120f +(_acceleration - 120f) * 0.5f;
			}





			_cornering = Mathf.Log10(_machineStatus._corneringForce*0.1f / (_mixWeight *2f) * 1200f) * 2.15f;

			_cornering *=_levelValue;
			if(_cornering < 0f){
				_cornering = 0f;
			}else if(_cornering > 2.3f){
				_cornering = 2.3f;
			}
			float _bBonus = _machineStatus._currentRank * 0.1f + 0.9f;
			_boostAcceleration = _boostAcceleration = (Mathf.Log10(_machineStatus._boostForce*0.15f* _bBonus) - 1.4f) * 235f - _mixWeight * 0.0027f;
			// Boost acceleration for CPUs scales by _levelValue itself, not lvCnv.
			_boostAcceleration *=_levelValue;

			if(_boostAcceleration <30f){
				_boostAcceleration = 30f;
			}
			if(_boostAcceleration > 170f){
				_boostAcceleration = 170f +(_boostAcceleration - 170f) * 0.5f;
			}


			float _bcBonus = 1.08f - 0.08f * _machineStatus._currentRank;
			_boostConsumption = (_machineStatus._boostForce*0.29f + 35f) * _bcBonus;




			_sideBoostAcceleration = Mathf.Log10(_machineStatus._sideBoostForce*0.1f / (_mixWeight *3f) * 1500f) * 750f;
			if(_sideBoostAcceleration < 0f){
				_sideBoostAcceleration = 0f;
			}

			_energyRecovery = Mathf.Log10(_weightCoe) * 300f + Mathf.Log10 (_machineStatus._defaultGenerator /19f) * 145f;

			if(_energyRecovery > 150f){
				_energyRecovery = 150f +(_energyRecovery - 150f ) *0.5f;
			}
			_energyRecovery *=lvCnv;


			_sideBoostConsumption = _machineStatus._sideBoostForce*0.3f;

			_maxSpeed = _machineStatus._maxSpeed * _levelValue;
			_boostForce = _machineStatus._boostForce * _levelValue;

			yield return new WaitForSeconds(Random.Range(0.2f,0.6f));

		}
	}

	//コースポイント取得
	IEnumerator getCoursePoints(){
		// Locates the shared waypoint container by tag.
		_cruiseContainer = GameObject.FindGameObjectWithTag("cruiseTargets").GetComponent<autoCruiseTargetsContainer>();

		// Waits until at least 10 waypoints exist, then a further second before reading them.
		while(_cruiseContainer._cruiseTargets.Length < 10){
			yield return null;
		}
		yield return new WaitForSeconds(1f);

		_maxPos = _cruiseContainer._cruiseTargets.Length -1;

		// _startPosition + 2 has to be a valid index, since the next two waypoints are read
		// directly.
		_currentPos = _startPosition;

		_lastTarget = _cruiseContainer._cruiseTargets[_currentPos];

		_nextTarget = _cruiseContainer._cruiseTargets[_currentPos +1];
		_2nextTarget = _cruiseContainer._cruiseTargets[_currentPos +2];

		_nextPos = _currentPos +1;

		// Marks the last waypoint as the one behind the start.
		_backPos = _cruiseContainer._cruiseTargets.Length -1;

		if(_startPosition > 0){//Online
			// A non-zero start places the machine at that waypoint's x and z at height 50, facing
			// the following waypoint.
			Vector3 _a = _cruiseContainer._cruiseTargets[_startPosition].position;
			transform.position = new Vector3(_a.x, 50, _a.z);

			Vector3 _b = (_cruiseContainer._cruiseTargets[_startPosition + 1].position - _a);
			transform.rotation = Quaternion.LookRotation(_b);
		}

	}

}
