/*
 * Runs one machine's combat status each frame while race status is 2 or 3. It covers the override
 * gauge and its 9-second timer, a judgement phase that locks boost and weapons, bullet damage,
 * three error timers, destruction and respawn, and the reverse shift between a main and a sub
 * form. OnCollisionEnter only copies a bullet's data into the _blt fields. A later Update turns
 * that data into _damageValue, either locally or through a Photon RPC to the view's owner, and the
 * damage block of the following frame applies it. _isMine chooses between the local player's
 * static state (playerParameter, commonVariables) and the per-machine _machineStatus. reverseShift
 * is a coroutine started by the rs button or by syncShift.
 */
using UnityEngine;
using System.Collections;

public class statusManagement : MonoBehaviour {
	//controll source define
	public bool _isMine = true;
	public machineStatus _machineStatus;
	public Rigidbody _myRigid;
	//status
	private float _orTimer = 0f;
	private float _jkrTimer = 0f;
	/// <summary>
	/// Makes the judgement lock release run only once per judgement phase; it is reset when
	/// _jkrEnabled goes false.
	/// </summary>
	private bool _jkrAllLockReleaseOnce = false;
	/// <summary>
	/// The _blt fields hold the last bullet hit from OnCollisionEnter. A _bltAtk above 0 marks it
	/// as pending, and Update clears it to 0 after handling it.
	/// </summary>
	private GameObject _bltObj;
	private int _bltType;
	private int _bltAtk = 0;
	private float _bltWeight;
	private Vector3 _bltVec;
	private bool _bltMine;
	private PhotonPlayer _bltOwner;
	/// <summary>
	/// Damage waiting to be applied in Update, set by bullet handling or by nonHitDam; it is zeroed
	/// after every application.
	/// </summary>
	public int _damageValue = 0;
	/// <summary>
	/// While positive, pending damage is discarded every frame and collisions start no error
	/// timers; respawn sets it to 5.
	/// </summary>
	public float _noDamageTimer = 0;
	public particleRateControler _prc;
	/// <summary>
	/// A knockback vector with squared length under 1000 (length under about 31.6, including zero)
	/// takes the braking path instead of pushing along the vector.
	/// </summary>
	public Vector3 _shockVec;
	public float _shockWeight = 900f;
	//変形中フラグ
	public bool _currentFormIsMain = true;
	private float _rebirthTimer;
	/// <summary>
	/// Error timers start at 750 / _processingSpeed seconds, for example 3 seconds at speed 250.
	/// The damage error doubles incoming damage, and the override error drains the gauge instead of
	/// filling it.
	/// </summary>
	public float _errBstTimer;
	public float _errDamTimer;
	public float _errOrTimer;
	/// <summary>
	/// True from the rs press until reverseShift ends about 4 seconds later; while true, a new
	/// shift cannot be started.
	/// </summary>
	public bool _isShifting = false;

	public buildMachine _buildMachine;
	public buildWeapon _buildWepL;
	public buildWeapon _buildWepR;
	public machineBuildingData _buildData;
	public MeshExploder _rsExploder;
	public AmplifyMotionEffect myMblr;
	public weaponSystem _wepL, _wepR;

	public photonSender _sender;
	public battleSoundsController _sound;
	/// <summary>
	/// Voice step cycles 0 → 1 → 2 → 0: gauge full, pre-override, override ended.
	/// </summary>
	private int _orVoiceState = 0;
	public autoCruise _autoCruise;

	void Start () {
		_orTimer = 0.0f;
		_damageValue = 0;
		_rebirthTimer = 0.0f;
		_noDamageTimer = 0.0f;
	}
	void Update () {
		if( commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3 ){
			if( _isMine == true ){
				// The gauge refills at 1.65 per second, so it takes about 61 seconds from 0 to
				// 100. An active override error drains it at 0.8 per second, floored at 0.
				// Override drains 11.1 per second, so a full gauge lasts about the same 9 seconds
				// as _orTimer.
				if( commonVariables._enabledOverride == false && playerParameter._currentOrGage < 100.0f ){
					if( _errOrTimer > 0f ){
						playerParameter._currentOrGage -= Time.deltaTime * 0.8f;
						if( playerParameter._currentOrGage < 0f ){
							playerParameter._currentOrGage = 0f; 
						}
					}else{
						playerParameter._currentOrGage += Time.deltaTime * 1.65f;
					}
				}else if( commonVariables._enabledOverride == true ){
					playerParameter._currentOrGage -= Time.deltaTime * 11.1f;
				}
			}else{
				// Same rates for remote machines, except the override drain pauses while judgement
				// is enabled.
				if( _machineStatus._enabledOverride == false && _machineStatus._currentOrGage < 100f ){
					if( _errOrTimer > 0f ){
						_machineStatus._currentOrGage -= Time.deltaTime * 0.8f;
						if( _machineStatus._currentOrGage < 0f ){
							_machineStatus._currentOrGage = 0f; 
						}
					}else{
						_machineStatus._currentOrGage += Time.deltaTime * 1.65f;
					}
				}else if( _machineStatus._enabledOverride == true && _machineStatus._jkrEnabled == false ){
					_machineStatus._currentOrGage -= Time.deltaTime * 11.1f;
				}
			}
			//オーバーライドのタイマー設定
			if( _isMine == true ){
				if( commonVariables._enabledOverride == true ){
					if( commonVariables._jkrState > 0 ){
						_orTimer += Time.deltaTime * 0.3f;
					}else{
						_orTimer += Time.deltaTime;
					}

					// Ending override also clears judgement state and empties the gauge.
					if( _orTimer > 9.0f ){
						_orTimer = 0.0f;
						commonVariables._enabledOverride = false;
						commonVariables._jkrState = 0;
						_machineStatus._jkrEnabled = false;
						playerParameter._currentOrGage = 0.0f;
						_machineStatus._animOr = false;
					}
				}

				if( _orVoiceState == 0 ){
					if( playerParameter._currentOrGage >= 100f ){
						SoundManager.Instance.PlayVoice( config._voiceType, 11 );
						_orVoiceState++;
					}
				}else if( _orVoiceState == 1 ){
					if( commonVariables._preOverride == true ){
						SoundManager.Instance.PlayVoice( config._voiceType, 12 );
						forcefeedbackManage._powOneshot += 0.4f;
						_orVoiceState++;
					}
				}else if( _orVoiceState == 2 ){
					if( commonVariables._enabledOverride == false ){
						SoundManager.Instance.PlayVoice( config._voiceType, 13 );
						_orVoiceState = 0;
					}
				}
			}else{
				// For remote machines the override timer does not advance at all during judgement.
				if( _machineStatus._enabledOverride == true  && _machineStatus._jkrEnabled == false ){
					_orTimer += Time.deltaTime;
					if( _orTimer > 9.0f ){
						_orTimer = 0.0f;
						_machineStatus._enabledOverride = false;
						_machineStatus._currentOrGage = 0.0f;
					}
				}
			}

			//judgement max
			if( _machineStatus._jkrEnabled == true ){
				// _animJkr turns on once judgement has lasted more than 1 second.
				_jkrTimer += Time.deltaTime;	
				if( _jkrTimer > 1.0f ){
					_machineStatus._animJkr = true;
				}
				if( _isMine == true ){
					// State 1 holds all three locks every frame; any other state releases them
					// once.
					if( commonVariables._jkrState == 1 ){
						_machineStatus._lockBst = true;
						_machineStatus._lockLwep = true;
						_machineStatus._lockRwep = true;
					}else{
						if( _jkrAllLockReleaseOnce == false ){
							_machineStatus._lockBst = false;
							_machineStatus._lockLwep = false;
							_machineStatus._lockRwep = false;
							_jkrAllLockReleaseOnce = true;
						}
					}
				}
			}else{
				_jkrTimer = 0f;
				_machineStatus._animJkr = false;
				_jkrAllLockReleaseOnce = false;
			}

			//no damage時間
			if( _noDamageTimer > 0 ){
				_noDamageTimer -= Time.deltaTime;
				_damageValue = 0;
			}

			//damage著弾
			if( _damageValue > 0){
				//最初の弾の撃ち合いによる小規模ダメージを考慮
				if( _damageValue < 100 ){
					_damageValue = 0;
				}

				if( _errDamTimer > 0f ){
					_damageValue *= 2;
				}

				if( _isMine == true ){
					forcefeedbackManage._powOneshot += ( float )_damageValue * 0.0001f;
					_machineStatus._currentHealth -= _damageValue;
					if( _machineStatus._currentHealth < 0 ){
						_machineStatus._currentHealth = 0;
					}
					playerParameter._currentHealth = _machineStatus._currentHealth;

					//吸収シールドならば
					if( _machineStatus._absorbEnergy > 0f ){
						Debug.Log( _machineStatus._absorbEnergy + "_" + _damageValue );
						playerParameter._currentEnergy += _machineStatus._absorbEnergy * 0.01f * ( float )( _damageValue );
						if( playerParameter._currentEnergy > _machineStatus._maxEnergy ){
							playerParameter._currentEnergy = _machineStatus._maxEnergy;
						}
					}

					if( _shockVec.sqrMagnitude < 1000f ){
						Debug.Log( "#add stop force " + _shockWeight );
						// The total braking impulse is -velocity × weight × 0.2 (0.02 × 10); with
						// the default weight of 900 that is -velocity × 180.
						Vector3 _tmpFrc = ( -_myRigid.velocity * _shockWeight * 0.02f );
						_myRigid.AddForce( _tmpFrc * 10f, ForceMode.Impulse );
					}else{
						// Pushes along the bullet vector, then the coroutine damps the spin one
						// frame later.
						_myRigid.AddForce( _shockVec * 20f * _shockWeight, ForceMode.Impulse );
						StartCoroutine( anglerVelocityReduce() );
					}
					_shockVec = Vector3.zero;

					// The damage ratio against max health picks the effects. At 0.30 or more (e.g.
					// 300 of 1000) there is a strong shake, noise and the large sound; from 0.10
					// there is a light shake; below that, only the flash.
					float _ratioPow = ( float )_damageValue / ( float )playerParameter._maxHealth;
					camFlash._flashSw = true;
					if( _ratioPow >= 0.30f ){
						camFlash._shakeSw = true;
						camFlash._shakePos = new Vector3( 0.3f, 0.3f, 0.3f );
						camFlash._shakeMagnitude = 1.5f;
						camFlash._noiseSw = true;
					}else if( _ratioPow >= 0.10f ){
						camFlash._shakeSw = true;
						camFlash._shakePos = new Vector3( 0.1f, 0.1f, 0.1f );
						camFlash._shakeMagnitude = 1.0f;
					}

					_prc._damage = (float)_damageValue * 0.50f;

					//ダメージ音再生
					if( _ratioPow >= 0.30f ){
						_sound._damageLarge.Play();
						SoundManager.Instance.PlayVoice( config._voiceType, 6 );
					}else{
						_sound._damage.Play();
						// The integer Random.Range excludes its upper bound, so the voice is 4 or
						// 5.
						SoundManager.Instance.PlayVoice( config._voiceType, UnityEngine.Random.Range(4, 6) );

					}

					_damageValue = 0;
				}else{
					// Remote machines get the same health and energy handling but no UI, with
					// braking factor 0.008 and push factor 50.
					_machineStatus._currentHealth -= _damageValue;
					if( _machineStatus._currentHealth < 0 ){
						_machineStatus._currentHealth = 0;
					}

					if( _machineStatus._absorbEnergy > 0f ){
						_machineStatus._currentEnergy += _machineStatus._absorbEnergy * 0.01f * ( float )( _damageValue );
						if( _machineStatus._currentEnergy > _machineStatus._maxEnergy ){
							_machineStatus._currentEnergy = _machineStatus._maxEnergy;
						}
					}

					float _ratioPow = ( float )_damageValue / ( float )_machineStatus._maxHealth;
					if( _ratioPow >= 0.30f ){
						_sound._damageLarge.Play();
					}else{
						_sound._damage.Play();
					}

					if( _shockVec.sqrMagnitude < 1000f ){
						Debug.Log( "#Hit trap" );
						Vector3 _tmpFrc = ( -_myRigid.velocity * _shockWeight * 0.008f );
						_myRigid.AddForce( _tmpFrc * 10f, ForceMode.Impulse );
					}else{
						_myRigid.AddForce( _shockVec * 50f * _shockWeight, ForceMode.Impulse );
						StartCoroutine( anglerVelocityReduce() );
					}
					_shockVec = Vector3.zero;
					_damageValue = 0;
				}
			}

			//err 判定
			if( _errBstTimer > 0f ){
				_errBstTimer -= Time.deltaTime;
				if( _errBstTimer < 0f ){
					_errBstTimer = 0f;
				}

				if( _isMine == true ){
					commonVariables._systemErrorAmounts[ 0 ] = ( _errBstTimer / ( 750f / _machineStatus._processingSpeed ) );
				}
			}

			//err 判定
			if( _errDamTimer > 0f ){
				_errDamTimer -= Time.deltaTime;
				if( _errDamTimer < 0f ){
					_errDamTimer = 0f;
				}

				if( _isMine == true ){
					commonVariables._systemErrorAmounts[ 1 ] = ( _errDamTimer / ( 750f / _machineStatus._processingSpeed ) );
				}
			}

			//err 判定
			if( _errOrTimer > 0f ){
				_errOrTimer -= Time.deltaTime;
				if( _errOrTimer < 0f ){
					_errOrTimer = 0f;
				}
				
				if( _isMine == true ){
					commonVariables._systemErrorAmounts[ 2 ] = ( _errOrTimer / ( 750f / _machineStatus._processingSpeed ) );
				}
			}

			//debug
			if( config._usingDebug == true && Input.GetKeyDown( KeyCode.F4 ) ){
				_machineStatus._currentHealth = 0;
				playerParameter._acvBreakCount += 49;
			}

			//破壊 & 復活
			if( _machineStatus._currentHealth <= 0 && _machineStatus._enabledOverride == false ){
				// After 6 seconds, a remote machine in race mode 3 is removed. Any other machine
				// respawns with full health, 5 seconds of invulnerability and a forced return. The
				// error timers are set to 0.1 so they expire almost at once and the UI slots are
				// written back to 0.
				if( _rebirthTimer > 6.0f ){
					if( commonVariables._raceMode == 3 && _isMine == false ){
						Destroy( this.gameObject );
						this.gameObject.SetActive( false );
						return;
					}

					_machineStatus._currentHealth = _machineStatus._maxHealth;
					_noDamageTimer = 5.0f;
					_autoCruise._forceReturnFlag = true;
					_errBstTimer = 0.1f;
					_errDamTimer = 0.1f;
					_errOrTimer = 0.1f;
					if( _isMine == true ){
						vanishHex._forceHexEffect = true;
					}
					if( _isMine == true ){
						SoundManager.Instance.PlayVoice( config._voiceType, 10 );
					}
				}else if( _rebirthTimer > 0.2f ){
					if( _isMine == true ){
						Time.timeScale = 1f;
					}
				}else if( _rebirthTimer == 0f ){
					if( _isMine == true ){
						Time.timeScale = 0.2f;
					}
					if( _isMine == true ){
						SoundManager.Instance.PlayVoice( config._voiceType, 9 );
						forcefeedbackManage._powOneshot += 3.0f;
						playerParameter._acvBreakCount += 1;

						if( playerParameter._acvBreakCount >= 250 ){
							SteamAchievements.UnlockAchievement("ACHIEVEMENT_14");
						}else if( playerParameter._acvBreakCount > 0 ){
							SteamAchievements.UnlockAchievement("ACHIEVEMENT_13");
						}
					}else{
						//メッセージ送信
						racingUI._mesNumber = 1;
						racingUI._mesTargetName = this.gameObject.name.Substring( 1 );

						if( commonVariables._raceMode == 3 ){
							commonVariables._tatkTime -= 10.0f;
							// In race mode 3 this moves a destroyed remote machine's timer to 1
							// second, skipping the slow-motion step and shortening the wait to
							// removal.
							_rebirthTimer = 1.0f;
						}
					}

					_sound._breakSnd.Play();
				}
				_rebirthTimer += Time.deltaTime;
			}else{
				// Any frame with health above 0 or with override on resets the destruction
				// sequence.
				_rebirthTimer = 0f;
			}

			//逆変形
			if( _isMine == true && ( _isShifting == false ) && ( commonVariables._isPause == false ) ){
				playerParameter._currentHealth = _machineStatus._currentHealth;
				playerParameter._maxHealth = _machineStatus._maxHealth;

				if( cInput.GetButtonDown("rs")
					&& ( commonVariables._enabledOverride == false ) && ( commonVariables._preOverride == false ) && ( _machineStatus._isBldAtk == 0 ) 
					&& commonVariables._useReverseshift && ( playerParameter._currentHealth > 0 ) && ( _machineStatus._currentyAutoDrive == false )
				){
					// reverseShift reads energy from _machineStatus, so the player's current
					// energy is copied there first.
					_machineStatus._currentEnergy = playerParameter._currentEnergy;
					_isShifting = true;
					_machineStatus._isShifting = _isShifting;
					commonVariables._rsProgress = 1f;
					//送信
					if( PhotonNetwork.offlineMode == false ){
						// Sends the form flag as it is before reverseShift toggles it.
						_sender._pv.RPC( "syncReverseShift", PhotonTargets.Others, new object[] { _currentFormIsMain } );
					}
					
					forcefeedbackManage._powOneshot += 0.7f;
					StartCoroutine(reverseShift());
				}
			}

			//おのれエネミーめ
			if( _bltAtk > 0 ){
				// Offline, the recorded hit is applied directly.
				if( PhotonNetwork.offlineMode ){
					//無条件でダメージ（単機もしくはローカル）
					_damageValue = _bltAtk;
					_shockVec = _bltVec;
					_shockWeight = _bltWeight;
				}else if( _bltType == 1 ){
					//狙撃は実処理となるあたり判定対象の弾のため、ベリファイなし
					if( _bltOwner != null ){
						sendHitAlert( _bltOwner );
					}
					_damageValue = _bltAtk;
					_shockVec = _bltVec;
					_shockWeight = _bltWeight;
				}else if( _sender._pv.isSceneView == false ){
					//できるだけバルク分は処理しない
					if( ( _sender._pv.isMine == false ) && ( _bltOwner == PhotonNetwork.player ) ){
						sendDamAlert();
						sendDamage( _bltAtk, _bltVec, _bltWeight );
					}else if( ( _sender._pv.isMine == false ) && ( _bltOwner == null ) ){
						sendDamAlert();
						sendDamage( _bltAtk, _bltVec, _bltWeight );
					}
				}else{
					//アプリのマスタークライアントでネット対戦時の処理
					if( _bltOwner != null ){
						Debug.Log( _bltOwner.NickName );
					}else{
						Debug.Log( "No owner bullet" );
					}

					//バルク
					if( ( _sender._pv.isMine == false ) && ( _bltOwner == PhotonNetwork.player ) ){
						//atacker isn't me
						Debug.Log( "#hit chk: local player to network cpu" );
						sendDamageCPU( _bltAtk, _bltVec, _bltWeight );
					}
					//マスターによる同期処理＋CPU送信データのベリファイ
					else if( PhotonNetwork.isMasterClient ){
						// Because PhotonNetwork.player is not null here, this condition is true
						// whenever the bullet has an owner.
						if( _bltOwner == PhotonNetwork.player || _bltOwner != null ){
							Debug.Log( "#hit chk: master to local cpu or local cpu to local cpu" );
							_damageValue = _bltAtk;
							_shockVec = _bltVec;
							_shockWeight = _bltWeight;
						}
					}
				}



				// Type 2 bullets are left in place; all others are destroyed once handled.
				if( _bltType != 2 && ( _bltObj != null ) ){
					Destroy( _bltObj );
				}
				_bltAtk = 0;
			}
		}
	}

	void OnCollisionEnter( Collision col ){
		//フィールド外の判定		
		if( col.gameObject.layer == 14 ){
			_autoCruise._forceReturnFlag = true;
		}else if( col.gameObject.GetComponent<bulletSystem>() != null && col.gameObject.name.Substring(5) != this.name.Substring(1) ){
			bulletSystem _colBlt = col.gameObject.GetComponent<bulletSystem>();
			_bltType = _colBlt._wepType;
			//グレネードダメージは常に10
			if( _colBlt._isGrenade == true ){
				_bltAtk = 10;
			}else{
				_bltAtk = _colBlt._wepPow;
			}
			_bltOwner = ( _colBlt._owner );
			_bltMine = _colBlt._myBullet;
			_bltWeight = _colBlt._mass;
			_bltVec = _colBlt._startVec;
			_bltObj = col.gameObject;

			//err 判定
			if( ( _sender._pv.owner == PhotonNetwork.player ) || PhotonNetwork.offlineMode == true ){
				if( _noDamageTimer <= 0.0f )
				{
					float _cnt = ( 750f/_machineStatus._processingSpeed );
					if( _colBlt._errBst == true && _errBstTimer == 0.0f ){
						_errBstTimer += _cnt;
					}

					if( _colBlt._errDam == true && _errDamTimer == 0.0f ){
						_errDamTimer += _cnt;
					}

					if( _colBlt._errOr == true && _errOrTimer == 0.0f ){
						_errOrTimer += _cnt;
					}
				}
			}

			//被弾側としての判定
			if( _isMine == true ){
				if( PhotonNetwork.offlineMode == true ){
					commonVariables._uiDam = true;
				}else if( _bltType == 1 ){
					//狙撃は被弾側だけが処理
					commonVariables._uiDam = true;
					Destroy( col.gameObject );
				}else if( _bltType != 2 ){
					Destroy( col.gameObject );
				}
			}else{
				//非被弾側の判定
				if( PhotonNetwork.offlineMode == true ){
					if( _bltMine == true ){
						commonVariables._uiHit = true;
					}
				}else{
					//グレ以外は被弾側のみ判定
					if( ( _bltType != 1 ) && ( _bltMine == true ) && ( _bltOwner == PhotonNetwork.player ) ){
						commonVariables._uiHit = true;
					}
				}
			}
		}//bullet check
	}

	/// <summary>
	/// Queues damage without a collision. The zero shock vector takes the braking path, and weight
	/// 0 makes that force zero. Invulnerability and the under-100 threshold still apply in Update.
	/// </summary>
	public void nonHitDam( int _pow, bool _isMyAtk, PhotonPlayer _owner ){
		if( PhotonNetwork.offlineMode == true ){
			if( _isMine == true ){
				commonVariables._uiDam = true;
			}
			if( _isMyAtk == true ){
				commonVariables._uiHit = true;
			}
		}else{
			if( _isMine == true ){
				commonVariables._uiDam = true;
			}
			sendHitAlert( _owner );
		}
		_damageValue = _pow;
		this._shockVec = Vector3.zero;
		this._shockWeight = 0f;
	}

	private IEnumerator anglerVelocityReduce(){
		yield return null;
		// One frame later, keeps 20% of yaw spin and clears pitch and roll spin.
		_myRigid.angularVelocity = new Vector3( 0.0f, _myRigid.angularVelocity.y * 0.2f, 0f );
	}


	private IEnumerator reverseShift(){
		_sound._breakSnd.Play();
		//変形状態を入れ替える
		_currentFormIsMain = !_currentFormIsMain;

		//耐久値の比率を調べる
		float _shieldRatio = ( float )_machineStatus._currentHealth / ( float )_machineStatus._maxHealth;
		Debug.Log( "Ratio: " + _shieldRatio );
		//前機体と耐久とRS後の耐久をを入れ替え
		int _tmpShield = _machineStatus._maxHealth;
		_machineStatus._maxHealth = _machineStatus._maxHealthSub;
		_machineStatus._maxHealthSub = _tmpShield;
		//前機耐久比率に合わせて残耐久を計算
		_machineStatus._currentHealth = Mathf.RoundToInt (( float )_machineStatus._maxHealth * _shieldRatio);

		//エネルギー比率を調べる(不要。退避してごり押し)
		float _energyRatio = _machineStatus._currentEnergy / _machineStatus._maxEnergy;
		Debug.Log ( "E-Ratio: " + _energyRatio );
		
		//エネルギーだけはモードでよびだす（変形中障害）
		if( _currentFormIsMain == true ){
			_machineStatus._currentEnergy = _energyRatio * _machineStatus._rsParamBackupMain[ 5 ];
		}else{
			_machineStatus._currentEnergy = _energyRatio * _machineStatus._rsParamBackupSub[ 5 ];
		}

		//退避したコンフィグを反映（念のための場面さだめ）
		_machineStatus.getBackupStatus( _currentFormIsMain );

		//パラメータ送信
		if( _isMine == true ){
			playerParameter._maxHealth = _machineStatus._maxHealth;
			playerParameter._currentHealth = _machineStatus._currentHealth;
			playerParameter._maxEnergy = _machineStatus._maxEnergy;
			playerParameter._currentEnergy = _machineStatus._currentEnergy;
		}

		//変形したプレイヤー機の形を再描画
		//write
		if( _isMine == true ){
			//forced local
			if( _currentFormIsMain == true ){
				_buildMachine._partsCode = playerParameter._partsCodeMain;
				_buildWepL._partsCode = playerParameter._wepLCodeMain;
				_buildWepR._partsCode = playerParameter._wepRCodeMain;
				//write ondemand
				_buildData._colorCode = playerParameter._colorMain;
			}else{
				_buildMachine._partsCode = playerParameter._partsCodeSub;
				_buildWepL._partsCode = playerParameter._wepLCodeSub;
				_buildWepR._partsCode = playerParameter._wepRCodeSub;
				//write ondemand
				_buildData._colorCode = playerParameter._colorSub;
			}
		}else{
			//postiori
			//forced local
			if( _currentFormIsMain == true ){
				_buildMachine._partsCode = _buildData._partsCodeMain;
				_buildWepL._partsCode = _buildData._wepLCodeMain;
				_buildWepR._partsCode = _buildData._wepRCodeMain;
				//write ondemand
				_buildData._colorCode = _buildData._colorMain;
			}else{
				_buildMachine._partsCode = _buildData._partsCodeSub;
				_buildWepL._partsCode = _buildData._wepLCodeSub;
				_buildWepR._partsCode = _buildData._wepRCodeSub;
				//write ondemand
				_buildData._colorCode = _buildData._colorSub;
			}
		}

		//疑似再生成
		_buildMachine._rebuildSw = true;
		_buildWepL._rebuildSw = true;
		_buildWepR._rebuildSw = true;
		//常時更新開始
		commonVariables._alwaysRepaintMode = true;

		//post-processingを遮断（フルスクラッチ状態なので直後はカス落ちかるい）
		if( _isMine == true ){
			myMblr.enabled = false;
		}

		//ロック
		_machineStatus._lockBst = true;
		_machineStatus._lockLwep = true;
		_machineStatus._lockRwep = true;

		//爆発出力
		_rsExploder.Explode(this.transform);

		//トレイル隠ぺい
		commonVariables._astNames = new string[ 3 ];

		//溜めたエネルギーはいったん捨てる（発射前のプロモーション動作中のゴリ押し障害対応）
		if( _isMine == true ){
			playerParameter._currentEnergy = _machineStatus._currentEnergy;
		}

		//溜めたエネルギーはいったん捨てる（発射前のプロモーション動作中のゴリ押し障害対応）
		_wepL._currentEnergy = 0f;
		_wepL._currentHeat = _wepL._wepFireHeat;
		_wepR._currentEnergy = 0f;
		_wepR._currentHeat = _wepR._wepFireHeat;

		yield return new WaitForSeconds (1.5f);

		//溜めたエネルギーはいったん捨てる（発射前のプロモーション動作中のゴリ押し障害対応）
		_wepL._currentEnergy = 0f;
		_wepL._currentHeat = _wepL._wepFireHeat;
		_wepR._currentEnergy = 0f;
		_wepR._currentHeat = _wepR._wepFireHeat;

		//常時更新終了
		commonVariables._alwaysRepaintMode = false;

		//ロック
		_machineStatus._lockBst = false;
		_machineStatus._lockLwep = false;
		_machineStatus._lockRwep = false;

		//ポスト解除
		camFlash._flashSw = true;

		//変形終了
		_machineStatus._isShifting = false;
		yield return new WaitForSeconds ( 2.5f );

		//回復
		if( config._gMotionBlur == 2 && _isMine == true ){
			myMblr.enabled = true;
		}

		//終了
		yield return null;
		_isShifting = false;
	}

	/// <summary>
	/// Sets the flag before the coroutine toggles it. Given the value from before the sender's
	/// switch, this machine lands on the same new form as the sender.
	/// </summary>
	public void syncShift( bool isMain ){
		_currentFormIsMain = isMain;
		StartCoroutine( reverseShift() );
	}

	/// <summary>
	/// The RPC goes to the owner of this machine's PhotonView, with no arguments.
	/// </summary>
	public void sendDamAlert(){
		//オーナーはrefのtargetでされている（そういうこと（ではない
		_sender._pv.RPC( "sendDam", _sender._pv.owner );
	}

	public void sendHitAlert( PhotonPlayer _player ){
		//ベリファイ無しで通す弾のためオーナーに知らせる
		_sender._pv.RPC( "sendHit", _player );
	}

	/// <summary>
	/// Forwards damage, knockback vector and weight to the view owner, who applies them there.
	/// </summary>
	public void sendDamage( int d, Vector3 v, float w ){
		//オーナーはrefのtargetでされている（そういうこと（ではない
		_sender._pv.RPC( "sendDamage", _sender._pv.owner, d, v, w );
	}

	/// <summary>
	/// Sends the same RPC and arguments as sendDamage; it is the path for a local player's bullet
	/// hitting a networked CPU machine.
	/// </summary>
	public void sendDamageCPU( int d, Vector3 v, float w ){
		//オーナーはrefのtargetでされている（そういうこと（ではない
		_sender._pv.RPC( "sendDamage", _sender._pv.owner, d, v, w );
	}
}
