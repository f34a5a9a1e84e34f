/*
 * Drives the player's machine: it reads input, turns machine stats into handling values and
 * applies forces to the Rigidbody. While race status is 2 or 3, Update recomputes mass, energy
 * recovery, top speed, acceleration, cornering and boost figures every 0.5 s when not paused.
 * Update also handles boost, side boost, steering, braking, override start and the 180° turn,
 * writing the results into commonVariables, playerParameter and machineStatus. FixedUpdate reads
 * those values to apply thrust, boost, side-boost impulses, turning torque and braking. Energy
 * lives in playerParameter._currentEnergy: Update regenerates it and drains it for boost, and
 * FixedUpdate drains it for side boost.
 */
using UnityEngine;

public class movingPlayer : MonoBehaviour
{
	public machineStatus _machineStatus;

	public Rigidbody myRigid;
	float calcTimer;
	float _weightCoe; // 最初から持っている総重量の大きさを示す変数
	float _energyRecovery;
	float _acceleration;
	float _cornering;
	float _boostAcceleration;
	float _boostConsumption;
	float _bstAccelTimer;
	float _bstDelayTimer;
	bool _bstLock;
	float _bstLockTimer;
	float _sideBoostAcceleration;
	float _sideBoostConsumption;
	float _sideBstLockTimer;
	bool _sideBstLock;
	public float _assistCruiseVal;
	public autoCruise _autoCruise;

	float _xAxis; // X軸スティック値
	float _yAxis; // Y軸スティック値
	bool _boostBtn;
	bool _sideBoostBtn;
	float _xAxis2;
	float _whichLR;
	bool isTurned; // 旋回したかどうか
	bool isTurnStart; // 反転開始時なら1弾だけtrue
	public GameObject _playerModelBase;
	public GameObject _playerModelInner;
	float _xAxis2tmp;
	float _xAxis2chkTimer;
	float _turnTmp;
	float _orStartTimer;
	public battleSoundsController _sound;
	bool _breakingMe;
	public statusManagement _sManage;
	public GameObject _backCam;

	public UnityEngine.UI.Text debugText;

	bool _superMode;

	// Use this for initialization
	void Start ()
	{
		calcTimer = 0;
		_bstAccelTimer = 0;
		_bstDelayTimer = 0;
		_bstLock = false;
		_bstLockTimer = 0;
		_sideBstLock = false;
		_sideBstLockTimer = 0;
		_boostBtn = false;
		_sideBoostBtn = false;
		_xAxis2tmp = 0f;
		_xAxis2chkTimer = 0f;
		isTurnStart = false;
		_turnTmp = 0;
		_orStartTimer = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The handling values stay zero until the first recompute after 0.5 s. The timer is only
		// reset inside the race and pause checks, so after a pause the recompute runs on the first
		// eligible frame.
		calcTimer += Time.deltaTime; // 0.5秒ごとに各種計算を行う
		if(calcTimer > 0.5f)
		{
			if(commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3)
			{
				if(!commonVariables._isPause)
				{
				calcTimer = 0;

				// Total weight is the body plus both weapons, and the Rigidbody mass is a tenth of
				// it. With the defaults this is 10000 + 1500 + 1500 = 13000, giving a mass of
				// 1300.
				float cal_Weight = _machineStatus._currentWeight + _machineStatus._wepLweight + _machineStatus._wepRweight;
				myRigid.mass = cal_Weight / 10;
				
				// With the defaults this is 2 - 13000/12000 ≈ 0.917. It drops below 1 once the
				// total exceeds the maximum weight.
				_weightCoe = 2f - (cal_Weight / _machineStatus._maxWeight); // _weightCoe「Weight coeff」
				
				// This is energy regained per second. With coefficient 0.917 and generator 100 it
				// is about -11.3 + 104.6 ≈ 93. Any amount above 150 is halved, so 190 becomes 170.
				_energyRecovery = Mathf.Log10(_weightCoe) * 300f + Mathf.Log10(_machineStatus._defaultGenerator / 19) * 145f;
				if(_energyRecovery > 150f)
				{
				_energyRecovery = 150f + (_energyRecovery - 150f) * 0.5f;
				}

				// The result is floored at 50, and any amount above 190 is halved. For example,
				// 230 becomes 210.
				_machineStatus._maxSpeed = Mathf.Log10((_machineStatus._thrust * 0.3f) / (cal_Weight * 2) * 1200f) * 250f;
				if(_machineStatus._maxSpeed < 50f)
				{
				_machineStatus._maxSpeed = 50f;
				}
				if(_machineStatus._maxSpeed > 190f)
				{
				_machineStatus._maxSpeed = 190f + (_machineStatus._maxSpeed - 190f) * 0.5f;
				}

				// The result is floored at 30, and any amount above 120 is halved.
				_acceleration = Mathf.Log10((_machineStatus._thrust * 90f) / cal_Weight) * 200f / cal_Weight * 9000f + Mathf.Log10(cal_Weight)* 7f;
				if(_acceleration < 30f)
				{
					_acceleration = 30f;
				}
				if(_acceleration > 120f)
				{
				_acceleration = 120f + (_acceleration - 120f) * 0.5f;
				}

				_cornering = Mathf.Log10((_machineStatus._corneringForce * 0.1f) / (cal_Weight * 2) * 1200f) * 2.15f;
				if(_cornering < 0f)
				{
					_cornering = 0f;
				}

				// Rank 1 gives 1.0 and rank 2 gives 1.1. The consumption coefficient below is 0.98
				// at rank 1.
				float tmpRankCoe = _machineStatus._currentRank * 0.1f + 0.9f;
				_boostAcceleration = (Mathf.Log10(_machineStatus._boostForce * 0.15f * tmpRankCoe) - 1.4f) * 235f - cal_Weight * 0.0027f;
				if(_boostAcceleration < 30f)
				{
					_boostAcceleration = 30f;
				}
				if(_boostAcceleration > 170f)
				{
				_boostAcceleration = 170f + (_boostAcceleration - 170f) * 0.5f;
				}

				float tmpEpCoe = 1.08f - 0.1f * _machineStatus._currentRank;
				// With boostForce 1000 at rank 1, the drain is (290 + 35) × 0.98 = 318.5 energy
				// per second.
				_boostConsumption = (_machineStatus._boostForce * 0.29f + 35f) * tmpEpCoe;

				_sideBoostAcceleration = Mathf.Log10((_machineStatus._sideBoostForce * 0.1f) / (cal_Weight * 3) * 1500f) * 750f;
				// 0だったりマイナスになってしまったら0にしておく
				if(_sideBoostAcceleration < 0f)
				{
					_sideBoostAcceleration = 0f;
				}

				// This is a one-time cost per side boost. With the default force of 1000 it is
				// 300.
				_sideBoostConsumption = _machineStatus._sideBoostForce * 0.3f;
				
				// 開発用
				if(_superMode)
				{
					// Toggled with F6 when debugging is enabled.
					_boostAcceleration = 400;
					_boostConsumption = 0;
				}
				}
			}
		}

		// These copy the shared values left by the previous frame, before this frame overwrites
		// them.
		_machineStatus._xAxis = commonVariables._xAxis;
		_machineStatus._yAxis = commonVariables._yAxis;
		_machineStatus._enabledSbst = commonVariables._enabledSbst;
		_machineStatus._enabledBst = commonVariables._enabledBst;
		_machineStatus._enabledOverride = commonVariables._enabledOverride;

		if(commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3)
		{
			if(!commonVariables._goalMe)
			{
				if(config._usingDebug && Input.GetKeyDown(KeyCode.F6))
				{
					_superMode = !_superMode;
				}
				if(config._usingDebug && Input.GetKeyDown(KeyCode.F7))
				{
					if(Time.timeScale <= 0.3f)
					Time.timeScale = 1f;
					else
					Time.timeScale = 0.3f;
				}

				// Boost needs the button held while not turned, not locked and not on autocruise.
				// Active override forces boost on regardless of the button.
				if( (cInput.GetButton("boost") && (!commonVariables._isTurned && !_machineStatus._lockBst && !_bstLock && !_autoCruise._enebledAutocruise)) || commonVariables._enabledOverride)
				{
					_boostBtn = true;

					// The start sound and rumble fire only on the first held frame, while the
					// delay timer is still zero.
					if(_bstDelayTimer == 0 && _sManage._errBstTimer == 0)
					{
						_sound._bstStart.Play();
						forcefeedbackManage._powOneshot += 0.5f;
					}
					_bstDelayTimer += Time.deltaTime;
					// After 0.3 s the ramp climbs from 0 to 1 over one second. FixedUpdate
					// multiplies the boost force by this ramp.
					if(_bstDelayTimer>0.3f)
					{
						_bstAccelTimer += Time.deltaTime; // ブースト噴射し始めの間をブースト強弱と判定する
					}
					if(_bstAccelTimer > 1)
					{
						_bstAccelTimer = 1f;
					}
				}
				else
				{
					_boostBtn = false;
					_bstAccelTimer = 0;
					_bstDelayTimer = 0;
				}

				// A boost error cancels boost unless override is active.
				if(!_machineStatus._enabledOverride && _sManage._errBstTimer > 0f)
				{
					_boostBtn = false;
					_bstAccelTimer = 0;
					_bstDelayTimer = 0;
				}
				
				// サイドブースト
				if( cInput.GetButtonDown("sboost")  &&  (!_machineStatus._lockBst) )
				{
					// Side boost needs enough energy to cover its full cost. The impulse itself is
					// applied in FixedUpdate, which then clears the flag.
					if(playerParameter._currentEnergy >= _sideBoostConsumption)
					{
					_sideBoostBtn = true;
					_sound._sbstSnd.Play();
					if(forcefeedbackManage._powOneshot < 0.9f)
					forcefeedbackManage._powOneshot += 0.5f - forcefeedbackManage._powOneshot*0.55f;
					}
				}
				
				
				// The cruise assist is added to the stick value and the sum is clamped to -1..1.
				_xAxis = cInput.GetAxis("turn") + _assistCruiseVal;
				if(_xAxis > 1)
				{
					_xAxis = 1;
				}
				else if(_xAxis < -1)
				{
					_xAxis = -1;
				}
				
				_yAxis = cInput.GetAxis("brakeAxis")*-1; // 初期状態であるマイナス方向を上として値を扱うためにプラスマイナスを反転させる
				if(_machineStatus._currentHealth <= 0)
				{
					commonVariables._xAxis = 0;
					commonVariables._yAxis = 0;
				}
				else
				{
					commonVariables._xAxis = _xAxis;
					commonVariables._yAxis = _yAxis;
				}

				// Brake strength scales with speed squared. A speed of about 158 gives 1.0 and a
				// speed of 100 gives 0.4. Only the shared value is scaled; FixedUpdate uses the
				// raw _yAxis.
				float tmpBrkVal = myRigid.velocity.sqrMagnitude*0.00004f;
				if(tmpBrkVal > 1)
				{
					tmpBrkVal = 1;
				}
				if(commonVariables._yAxis < 0)
				{
					commonVariables._yAxis *= tmpBrkVal; // BrakeはVelocityの値で強さを調整
				}

				if(cInput.GetButtonDown("override") && !commonVariables._preOverride && !commonVariables._enabledOverride && _machineStatus._currentHealth > 0 && !_machineStatus._lockBst && _sManage._errOrTimer == 0 && playerParameter._currentOrGage >= 100f)
				{
					commonVariables._preOverride = true;
					_machineStatus._animOr = true;
					SoundManager.Instance.PlaySE( 8 );
				}
				// The timeline from the press: override turns on after 1.2 s, and the pre-override
				// phase ends at 2 s.
				if(commonVariables._preOverride)
				{
					_orStartTimer += Time.deltaTime;
					if(_orStartTimer > 2)
					{
						_orStartTimer = 0f;
						commonVariables._preOverride = false;
					}
					else if(_orStartTimer > 1.2f)
					{
						commonVariables._enabledOverride = true;
					}
				}
			}
		}
		else if(commonVariables._cv_raceStatus == 4)
		{
			myRigid.isKinematic = true;
			_sound._bstLoop.volume = 0f;
			_sound._cuizeSnd.volume = 0f;
			// Destroy takes effect at the end of the frame, so the rest of this Update still runs
			// once.
			Destroy(this);
		}
		
		// エネルギーゲージの回復処理（基本）・・・_currentEnergyが_maxEnergy以下の場合だけ加算する
		if(_machineStatus._maxEnergy > playerParameter._currentEnergy && !_machineStatus._isShifting && !_autoCruise._enebledAutocruise)
		{
		// There is no clamp here, so one frame's gain can carry energy slightly above the maximum.
		playerParameter._currentEnergy += Time.deltaTime * _energyRecovery;
		}

		// ブースト処理
		if(_boostBtn)
		{
			// Boost stops and locks when energy is 10 or less, or when health is gone outside
			// override. During override no energy is drained.
			if(playerParameter._currentEnergy <= 10 || (playerParameter._currentHealth <= 0 && !_machineStatus._enabledOverride))
			{
				_boostBtn = false;
				_bstLock = true;
			}
			else if(!_bstLock)
			{
				if(!commonVariables._enabledOverride)
				{
				playerParameter._currentEnergy -= _boostConsumption * Time.deltaTime;
				if(playerParameter._currentEnergy < 0)
					{
						playerParameter._currentEnergy=0;
					}
				}
			}
			else
			{
				_boostBtn = false;
			}
		}
		commonVariables._enabledBst = _boostBtn;
		
		// サイドブースト処理
		commonVariables._sbstLR = Mathf.Sign(_xAxis);
		_machineStatus._sbstLR = commonVariables._sbstLR;
		commonVariables._enabledSbst = _sideBoostBtn;
		
		// 不正に連続してブーストしないようにロックする処理
		if(_bstLock)
		{
			_bstLockTimer += Time.deltaTime;
			// The lock lifts after more than 2 s, and only once some energy has returned.
			if(_bstLockTimer > 2 && playerParameter._currentEnergy > 0)
			{
				_bstLockTimer  = 0;
				_bstLock = false;
			}
		}

		_xAxis2 = cInput.GetAxis("camTurn");
		if(_machineStatus._currentHealth <= 0 && !_machineStatus._enabledOverride)
		{
			_xAxis2 = 0;
		}
		// This smoothing closes 6 × dt of the gap each frame, which is about 10% per frame at 60
		// fps.
		commonVariables._xAxis2Delay += (_xAxis2 - commonVariables._xAxis2Delay) * 6f * Time.deltaTime;
		_machineStatus._xAxis2Delay = commonVariables._xAxis2Delay;
		if(cInput.GetButtonDown("back"))
		{
			isTurnStart = true;
			commonVariables._isTurnStart = isTurnStart;
			_whichLR = 1f;
			forcefeedbackManage._powOneshot += 0.4f;
			// The back camera is enabled only when starting a turn from the normal direction.
			_backCam.SetActive(!commonVariables._isTurned);
		}
		
		if(isTurnStart)
		{
			if(!isTurned)
			{
				// Easing toward 184 makes the angle pass 178 in finite time. The return trip eases
				// toward -4 so that it passes 2. At 60 fps the first step from 0 is about 15.3°.
				if(_turnTmp >= 178)
				{
					isTurnStart = false;
					isTurned = true;
					commonVariables._isTurnStart = isTurnStart;
					commonVariables._isTurned = true;
					_xAxis2tmp = commonVariables._xAxis2Delay;
				}
				else
				{
					_turnTmp += (184f - _turnTmp) * 5f * Time.deltaTime;
					_playerModelBase.transform.localRotation = Quaternion.Euler(0, _turnTmp*_whichLR, 0);
				}
			}
			else 
			{
				if(_turnTmp <= 2)
				{
					isTurnStart = false;
					isTurned = false;
					commonVariables._isTurnStart = isTurnStart;
					commonVariables._isTurned = false;
					_xAxis2tmp = commonVariables._xAxis2Delay;
				}
				else
				{
					_turnTmp += (-4f - _turnTmp) * 5f * Time.deltaTime;
					_playerModelBase.transform.localRotation = Quaternion.Euler(0, _turnTmp*_whichLR*-1, 0);
				}
			}
		}

		_machineStatus._isTurned = commonVariables._isTurned;
		_machineStatus._isTurnStart = commonVariables._isTurnStart;

		if(commonVariables._cv_raceStatus == 4)
		{
			_playerModelBase.transform.localRotation = Quaternion.identity;
		}

		// Tracks peak velocity and unlocks the Steam achievement at 500.
		if(commonVariables._currentVelocity > playerParameter._acvMaxSpeed)
		{
			playerParameter._acvMaxSpeed = commonVariables._currentVelocity;
			if(playerParameter._acvMaxSpeed >= 500f)
			{
				SteamAchievements.UnlockAchievement("ACHIEVEMENT_12");
			}
		}
	}



	// Fixed Frame Rate（つまりはRigidbody）
	void FixedUpdate()
	{
		// Driving forces run only in race status 2 or 3, before the goal and off autocruise. They
		// are also skipped while _breakingMe is set from the previous step.
		if(commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3)
		{
		if(!commonVariables._goalMe && !_autoCruise._enebledAutocruise)
		{
			if(!_breakingMe)
			{
			// Thrust applies unless the brake axis is pressed past -0.5.
			if(_yAxis >= -.5f)
			{
				if(!_boostBtn)
				{
					// Force is scaled by mass, so the resulting acceleration does not depend on
					// mass. It is only applied below the top speed.
					if(_machineStatus._maxSpeed > commonVariables._currentVelocity)
					myRigid.AddForce(transform.TransformDirection(Vector3.forward) * _acceleration * myRigid.mass * adjustValue._adj_acceleration);

					_sound._cuizeSnd.volume = (commonVariables._currentVelocity/200) * (config._sSEvol*0.1f);
					if(_sound._cuizeSnd.volume > config._sSEvol*0.1f)
					{
						_sound._cuizeSnd.volume = config._sSEvol*0.1f;
					}
					_sound._bstLoop.volume = 0;
				}
				else
				{
					float tmpVel = commonVariables._currentVelocity;
					// Decay grows with speed squared and is capped at half the boost force.
					float bstDecay = tmpVel*tmpVel * adjustValue._adj_bstDecay;
					if(bstDecay > _machineStatus._boostForce/2)
					{
						bstDecay = _machineStatus._boostForce/2;
					}
					// Full boost force starts only after 0.5 s of holding; before that normal
					// acceleration applies.
					if(_bstDelayTimer>0.5f)
					{
					myRigid.AddForce(transform.TransformDirection(Vector3.forward) * (_boostAcceleration-bstDecay) * myRigid.mass * adjustValue._adj_bstForce * _bstAccelTimer);
					}
					else
					{
						if(_machineStatus._maxSpeed > commonVariables._currentVelocity)
						myRigid.AddForce(transform.TransformDirection(Vector3.forward) * _acceleration * myRigid.mass * adjustValue._adj_acceleration);
					}
					_sound._cuizeSnd.volume = 0;
					_sound._bstLoop.volume = _bstDelayTimer * (config._sSEvol*0.1f);
					if(_sound._bstLoop.volume > config._sSEvol*0.1f)
					{
						_sound._bstLoop.volume = config._sSEvol*0.1f;
					}
				}
			}
			
			if(_sideBstLock == false && _sideBoostBtn == true)
			{
				float storeLR = Mathf.Sign(_xAxis); // サイドブースト前に左右どっちに押していたのか
				commonVariables._sbstLR = storeLR; // サイドブースト左右視認用（-1が左、1が右）
				// The doubled impulse is applied once, after which the flag is cleared.
				myRigid.AddForce(transform.TransformDirection(Vector3.right) * _sideBoostAcceleration * myRigid.mass * storeLR * adjustValue._adj_sideBstForce * 2,ForceMode.Impulse);
				if(!commonVariables._enabledOverride)
				{
					playerParameter._currentEnergy -= _sideBoostConsumption;
					if(playerParameter._currentEnergy < 0)
						{playerParameter._currentEnergy=0;}
				}
				_sideBoostBtn = false;
			}
			
			float orCrrtabl = 1;
			if(commonVariables._enabledOverride)
			{
				// Override raises the cornering torque by 1.5×.
				orCrrtabl+=0.5f;
			}
			if(commonVariables._enabledOverride || _machineStatus._currentHealth > 0)
			{
				myRigid.AddTorque(transform.TransformDirection(Vector3.up) * _cornering * myRigid.mass * _xAxis * adjustValue._adj_cornering * orCrrtabl);
			}
			
			if(_yAxis < -.5f || commonVariables._jkrState == 1)
			{
				// This equals -_yAxis, so an axis of -0.8 gives 0.8. Jakuer state 1 forces full
				// braking.
				float yAxSub = 1 - (1 + _yAxis); //yAxis subtraction
				if(commonVariables._jkrState == 1)
				{
					yAxSub = 1;
				}
				myRigid.AddForce(-myRigid.velocity.normalized * 1000 * adjustValue._adf_brake * yAxSub * _machineStatus._brakingCoe); // yAxisはマイナス方向を上としているのでプラスマイナスを反対にしておく
				// The brake sound plays only on the first braking step, while the brake animation
				// flag is still false.
				if(!_machineStatus._animBrake)
				{
					_sound._brakeSnd.volume = (commonVariables._currentVelocity/300) * (config._sSEvol*0.1f);
					if(_sound._brakeSnd.volume > config._sSEvol*0.1f)
					{
						_sound._brakeSnd.volume = config._sSEvol*0.1f;
					}
					_sound._brakeSnd.Play();
					forcefeedbackManage._powOneshot += commonVariables._currentVelocity * 0.002f;
				}
				_machineStatus._animBrake = true;
				_sound._cuizeSnd.volume = (commonVariables._currentVelocity/200) * (config._sSEvol*0.1f);
				if(_sound._cuizeSnd.volume > config._sSEvol*0.1f)
				{
					_sound._cuizeSnd.volume = config._sSEvol*0.1f;
				}
				_sound._bstLoop.volume = 0;
			}
			else
			{
				_machineStatus._animBrake = false;
			}

			if(!_sideBstLock && !_sideBoostBtn && _machineStatus._enabledOverride)
			{
				Vector3 velDirection = transform.InverseTransformDirection(myRigid.velocity);
				// During override this pushes against sideways local velocity, cancelling drift.
				myRigid.AddForce(transform.TransformDirection(Vector3.left)*velDirection.x*5000);
			}
			}
			
			// With no health outside override, motion is zeroed every step. _breakingMe then
			// suppresses driving forces on the next step.
			if(_machineStatus._currentHealth <= 0 && !commonVariables._enabledOverride)
			{
				myRigid.velocity = Vector3.zero;
				myRigid.angularVelocity = Vector3.zero;
				_breakingMe = true;
			}
			else
			{
				_breakingMe = false;
			}
		}
		}
	}
}
