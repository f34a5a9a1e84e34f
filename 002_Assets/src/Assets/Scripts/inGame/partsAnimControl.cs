/*
 * Animates one machine part from its machineStatus flags. Update folds the selected act* checks
 * into one _isAnimFoward flag and mirrors the animator's normalized time into _currentAngle.
 * getStatus finds the status and, after 3 s, starts two coroutines: animSpeedCtrler, which sets
 * the speed factor from the travel between _startVal and _actVal, and animationProcess, which each
 * frame hands the flag to one of three drivers chosen by isParts, hasSpdParts and isJoints. Joint
 * parts move through an "angle" state whose normalized time is a position divided by _maxAngle,
 * and they slow as they near the target.
 */
using UnityEngine;
using System.Collections;

public class partsAnimControl : MonoBehaviour {
	public bool isJoints;//関節か
	public bool isParts;//付属部品か
	public bool isLeft;//左か
	public bool isRight;//右か
	public bool isLoop;
	public bool hasSpdParts;//変移スピードが上記で変わるか
	public bool actAlways;
	public bool actBst;
	public bool actReload;
	public bool actFire;
	public bool actKamae;
	public bool actOr;
	public bool actBrk;
	public bool actJkr;
	/// <summary>
	/// _startVal and _actVal are the rest and action positions in the same units as _maxAngle;
	/// dividing by _maxAngle gives normalized time in the "angle" state.
	/// </summary>
	public float _startVal;
	public float _actVal;

	private float _alwaysAnimTimer;
	private bool _alwaysAnimSwitch;

	public float _animationSpd;
	/// <summary>
	/// Speed factor for joints and animateSet; it is 1.6 until animSpeedCtrler first recomputes it.
	/// </summary>
	private float _animationSpdCoe = 1.6f;
	public Animator _animator;
	public Animator _animatorOutline;
	public GameObject _animObj;
	public Vector3 _animVec;
	/// <summary>
	/// Blocks Update from starting a second getStatus while one is still resolving the status.
	/// </summary>
	private bool _getStatusLock;
	private float _currentAngle;
	public float _maxAngle;
	private bool _breakCoroutine;
	private bool _isAnimFoward;		//can't pause, stop
	private float _deltaTime;
	public GameObject _animationEffects;
	public machineStatus _status;

	void Start() {
		onceSw	= false;
		//アニメータを名前参照している機構に関する関節部分アニメータを0:↓へ
		//↑もjointsを選択したものが対象
		if(isJoints && _animator != null) {
			// Starts the joint at rest, so _maxAngle must be nonzero here and in every ratio
			// below. For example, _startVal 30 with _maxAngle 90 plays "angle" from 0.333.
			float _startAngle	= _startVal / _maxAngle;
			_currentAngle		= _startAngle;
			_animator.Play("angle", 0, _startAngle);
		}

		// Set before getStatus starts, so Update does not launch another one in the same frames.
		_getStatusLock	= true;
		StartCoroutine(getStatus());
	}

	void Update() {

		if( _status != null ) {

			_deltaTime	= Time.deltaTime;

			// Each enabled act* check writes _isAnimFoward, so when several are set, the last one
			// in this order wins.
			if(actBst) {

				if(_status._animBst || _status._enabledBst) {
					_isAnimFoward	= true;
				} else {
					_isAnimFoward	= false;
				}
				

			}

			// The fire, reload and Kamae checks only touch the flag for this part's side; a part
			// with neither isLeft nor isRight keeps its previous flag.
			if(actFire) {
				//左
				if(_status._animFireL && isLeft) {
					_isAnimFoward	= true;
				} else if(isLeft){
					_isAnimFoward	= false;
				}
				//右
				if(_status._animFireR && isRight) {
					_isAnimFoward	= true;
				} else if(isRight){
					_isAnimFoward	= false;
				}
			}
			if(actReload) {
				//左
				if(_status._animReloadL && isLeft) {
					_isAnimFoward	= true;
				} else if(isLeft) {
					_isAnimFoward	= false;
				}
				//右
				if(_status._animReloadR && isRight) {
					_isAnimFoward	= true;
				} else if(isRight) {
					_isAnimFoward	= false;
				}
			}
			if(actKamae) {
				//左
				if(_status._animKamaeL && isLeft) {
					_isAnimFoward	= true;
				} else if(isLeft) {
					_isAnimFoward	= false;
				}
				//右
				if(_status._animKamaeR && isRight) {
					_isAnimFoward	= true;
				} else if(isRight) {
					_isAnimFoward	= false;
				}
			}

			if(actOr) {
				if(_status._animOr) {
					_isAnimFoward	= true;
				} else {
					_isAnimFoward	= false;
				}
			}
			if(actBrk) {
				if(_status._animBrake) {
					_isAnimFoward	= true;
				} else {
					_isAnimFoward	= false;
				}
			}
			if(actJkr) {
				if(_status._animJkr) {
					_isAnimFoward	= true;
					// _animationEffects must be assigned whenever actJkr is set.
					_animationEffects.SetActive(true);
				} else {
					_isAnimFoward	= false;
					_animationEffects.SetActive(false);
				}
			}
			if(_animator != null) {
				// Layer 0 normalized time is kept as the current angle, so animateSet can resume
				// from it.
				_currentAngle		= _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
			}
		} else if (commonVariables._currentPlace <= 2 && _status == null && !_getStatusLock) {
			_getStatusLock	= true;
			StartCoroutine(getStatus());
		}
	}

	/// <summary>
	/// Plays a part toward its action value (forward) or back to rest, and with _looping flips
	/// direction at each end. Parts set "act" and, with hasSpdParts, restart the animator; joints
	/// set a signed "spd" and resume "angle" from _currentAngle. After three frames it polls
	/// normalized time each frame, easing speed near the target, and then either stops with speed 0
	/// or breaks out to flip.
	/// </summary>
	private IEnumerator animateSet(bool _isFoward, bool _looping) {

		while (true) {
			float _sign			= 0f;
			_breakCoroutine		= true;
			if(_isFoward) {//前進
				if( isParts ) {//パーツ01
					_animator.SetInteger("act", 1);
					if(hasSpdParts ) {
						//モーション再起動
						_animator.enabled	= false;
						_animator.enabled	= true;
						_animator.SetFloat("spd", _animationSpd);
						if(actAlways) {
							yield break;
						}
					}
				} else if(_animator != null) {
					// Rest equals action, so there is no travel to animate.
					if(_actVal == _startVal) {
						yield break;
					}
					// The sign points playback toward the action value; _startVal 0 and _actVal 45
					// give +1.
					_sign	= Mathf.Sign(_actVal - _startVal);
					_animator.SetFloat("spd", _animationSpd * _sign * _animationSpdCoe);
					_animator.Play("angle", 0, _currentAngle);
				}

			} else {//後退
				if(isParts ) {//パーツ02
					_animator.SetInteger("act", 0);
					if(hasSpdParts) {
						_animator.Stop();
					}
				} else if(_animator != null) {
					if(_actVal == _startVal) {
						yield break;
					}
					_sign	= Mathf.Sign(_startVal - _actVal);
					_animator.SetFloat("spd", _animationSpd * _sign *  _animationSpdCoe);
					_animator.Play("angle", 0, _currentAngle);
				}
			}
			
			if(isParts && !_looping) {
				yield break;
			}

			// Three frames pass so the state set above is reflected before its time is read.
			yield return null;
			yield return null;
			yield return null;

			_breakCoroutine		= false;
			float _startTime	= _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;

			while (true) {
				if(isParts && _looping) {
					//ループモーション起動
					if(_isFoward) {
						if(_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f ) {
							_isFoward	= !_isFoward;
							break;
						}
					} else {
						if(_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f ) {
							_isFoward	= !_isFoward;
							break;
						}
					}
				} else if(_animator != null) {
					//ループしないモーション起動
					if(_isFoward) {
						if(_startVal > _actVal) {
							if (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime <= _actVal/_maxAngle) {
								if(_looping) {
									_isFoward	= !_isFoward;
									break;
								} else {
									_animator.SetFloat("spd", 0f);
									yield break;
								}
							}
						} else {
							if (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= _actVal/_maxAngle) {
								if(_looping) {
									_isFoward	= !_isFoward;

									break;
								} else {
									_animator.SetFloat("spd", 0f);
									yield break;
								}
							}
						}
						// The modifier falls from 1.05 as the travel covered approaches the full
						// span. A span of 0.5 with 0.25 covered gives 0.55, so the part slows near
						// its end.
						float _targetAngleCoe	= (_actVal - _startVal) / _maxAngle;
						float _animAngle	= _animator.GetCurrentAnimatorStateInfo(0).normalizedTime - _startTime;
						float _animationSpdModifier = 1.05f -Mathf.Abs(_animAngle / _targetAngleCoe);
						_animator.SetFloat("spd", _animationSpd * _sign *  _animationSpdCoe * _animationSpdModifier);
					} else {
						if(_startVal > _actVal) {
							if (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= _startVal/_maxAngle) {
								if(_looping) {
									_isFoward	= !_isFoward;

									break;
								} else {
									_animator.SetFloat("spd", 0f);
									yield break;
								}
							}
						}else{
							if (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime <= _startVal/_maxAngle) {
								if(_looping) {
									_isFoward	= !_isFoward;

									break;
								} else {
									_animator.SetFloat("spd", 0f);
									yield break;
								}
							}
						}
						float _targetAngleCoe	= (_actVal - _startVal) / _maxAngle;
						float _animAngle	= _animator.GetCurrentAnimatorStateInfo(0).normalizedTime - _startTime;
						float _animationSpdModifier = 1.05f -Mathf.Abs(_animAngle / _targetAngleCoe);
						_animator.SetFloat("spd", _animationSpd * _sign *  _animationSpdCoe * _animationSpdModifier);
					}
				}
		
				yield return null;
			}

			yield return null;

		}

	}

	/// <summary>
	/// Picks one driver by priority: isParts without hasSpdParts, then hasSpdParts, then joints
	/// with an animator. Each loops forever, so only the first match runs. Parts update every
	/// second frame and the others every frame.
	/// </summary>
	private IEnumerator animationProcess() {
		if (isParts && !hasSpdParts) {
			while (true) {
				animSetIsParts();
				yield return null;
				yield return null;
			}

		}

		if (hasSpdParts) {
			while (true) {
				animSetHasSpdParts();
				yield return null;
			}

		}

		if (isJoints && _animator != null) {
			while (true) {
				animSetIsJoint();
				yield return null;
			}

		}
	}

	//isParts あり
	private void animSetIsParts() {
		if (_isAnimFoward) {
			_animator.SetInteger("act", 1);
		} else {
			_animator.SetInteger("act", 0);
		}
	}

	//hasSpdParts あり
	private void animSetHasSpdParts() {
		// Plays forward at _animationSpd while active, or always with actAlways while
		// _currentPlace is at most 2.
		if (_isAnimFoward || (actAlways && commonVariables._currentPlace <= 2)) {
			_animator.SetInteger("act", 1);
			_animator.SetFloat("spd", _animationSpd);
		} else {
			// When idle, steers "spd" so the clip runs to its nearer end, scaled by the absolute
			// _animationSpd. Time 0.3 targets -0.6 (back toward 0) and time 0.8 targets 0.44 (on
			// to 1); the 1.02 keeps a small forward speed right at the end.
			float _normalizedTime = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime % 1;
			float _targetPlayBackSpeed	= _normalizedTime;
			if(_animationSpd > 0f) {
				if(_targetPlayBackSpeed > 0.5f ) {
					_targetPlayBackSpeed	= 1.02f - _targetPlayBackSpeed;
				}
				if(_normalizedTime < 0.5f) {
					_targetPlayBackSpeed	= -_targetPlayBackSpeed;
				}
			} else {
				if(_targetPlayBackSpeed > 0.5f ) {
					_targetPlayBackSpeed	= 1.02f - _targetPlayBackSpeed;
				}
				_targetPlayBackSpeed = -_targetPlayBackSpeed;
				if(_normalizedTime > 0.5f) {
					_targetPlayBackSpeed = -_targetPlayBackSpeed;
				}
			}

			_targetPlayBackSpeed = _targetPlayBackSpeed * 2;

			// Lerping by 3 times the frame time moves the speed toward the target over several
			// frames instead of jumping.
			float _aniSpd	= Mathf.Lerp( _animator.GetFloat("spd"), _targetPlayBackSpeed * Mathf.Abs(_animationSpd), 3 * _deltaTime);
			_animator.SetFloat("spd", _aniSpd);
			// Within 0.002 of the end it is heading for, the part stops and "act" returns to 0.
			if(_normalizedTime <= 0.002f && _targetPlayBackSpeed < 0f || _normalizedTime >=0.998f && _targetPlayBackSpeed > 0f) {
				_animator.SetInteger("act", 0);
				_animator.SetFloat("spd", 0f);
			}
		}
	}

	//isJoints あり
	private void animSetIsJoint() {
		//関節ギミック用アニメーションの処理
		//(開始位置から目標位置)
		if(commonVariables._currentPlace <= 2 || !actAlways) {
			// Runs when _currentPlace is at most 2 or the part is not actAlways. Here action is
			// above rest: forward plays toward _actVal/_maxAngle and backward toward
			// _startVal/_maxAngle, each stopping 0.002 short. actAlways parts flip direction at
			// each stop, so they swing between the two ends.
			if(_startVal < _actVal) {
				if(_isAnimFoward) {
					if(_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= _actVal/_maxAngle - 0.002f) {
						//ストップ
						float _endAngle	= _actVal / _maxAngle;
						_animator.SetFloat("spd", 0f);
						if(actAlways) {
							_isAnimFoward	= false;
						}
					} else {
						//アクション
						float _targetAngleCoe	= Mathf.Abs(_startVal - _actVal) / _maxAngle;
						float _animAngle	= _animator.GetCurrentAnimatorStateInfo(0).normalizedTime - Mathf.Abs(_startVal / _maxAngle);
						// The modifier is 1.03 minus the share of travel covered, capped at 1.
						// With rest 0, action 90 and _maxAngle 180, time 0.25 gives 1.03 - 0.5 =
						// 0.53.
						float _animationSpdModifier = 1.03f -(_animAngle / _targetAngleCoe);
						if (_animationSpdModifier > 1f) {
							_animationSpdModifier = 1f;
						}

						_animator.SetFloat("spd", _animationSpd * _animationSpdCoe * _animationSpdModifier);
					}
				} else {
					if(_animator.GetCurrentAnimatorStateInfo(0).normalizedTime <= _startVal/_maxAngle + 0.002f) {
						//ストップ
						float _startAngle	= _startVal / _maxAngle;
						_animator.SetFloat("spd", 0f);
						if(actAlways) {
							_isAnimFoward	= true;
						}
					} else {
						//アクション
						float _targetAngleCoe	= Mathf.Abs(_startVal - _actVal) / _maxAngle;
						float _animAngle	= _animator.GetCurrentAnimatorStateInfo(0).normalizedTime - Mathf.Abs(_startVal / _maxAngle);
						// Going back, it uses the share of travel left to rest, so the joint slows
						// near rest. In the same example, time 0.05 gives 1.03 - (1 - 0.1) = 0.13.
						float _animationSpdModifier = 1.03f -(1 - _animAngle / _targetAngleCoe);
						if (_animationSpdModifier > 1f) {
							_animationSpdModifier = 1f;
						}

						// Negative speed plays the "angle" clip backward toward rest.
						_animator.SetFloat("spd", - (_animationSpd * _animationSpdCoe) * _animationSpdModifier);
					}
				}
			} else {
				//(開始位置から目標位置より小さい位置)
				if(_isAnimFoward) {
					// With action below rest the roles flip: forward plays backward toward _actVal
					// and stops within 0.002 above it.
					if(_animator.GetCurrentAnimatorStateInfo(0).normalizedTime <= _actVal/_maxAngle + 0.002f) {
						//ストップ
						float _endAngle	= _actVal / _maxAngle;
						_animator.SetFloat("spd", 0f);
						if(actAlways) {
							_isAnimFoward	= false;
						}
					} else {
						//アクション
						float _targetAngleCoe	= Mathf.Abs(_startVal - _actVal) / _maxAngle;
						// Travel is measured from the action end, so the modifier falls as the
						// action position nears.
						float _animAngle	= _animator.GetCurrentAnimatorStateInfo(0).normalizedTime - Mathf.Abs(_actVal / _maxAngle);
						float _animationSpdModifier = 1.03f -(1f - _animAngle / _targetAngleCoe);
						if (_animationSpdModifier > 1f) {
							_animationSpdModifier = 1f;
						}

						_animator.SetFloat("spd", - (_animationSpd * _animationSpdCoe) * _animationSpdModifier);
					}
				} else {
					if(_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= _startVal/_maxAngle - 0.002f) {
						//ストップ
						float _startAngle	= _startVal / _maxAngle;
						_animator.SetFloat("spd", 0f);
						if(actAlways) {
							_isAnimFoward	= true;
						}
					} else {
						//アクション
						float _targetAngleCoe	= Mathf.Abs(_startVal - _actVal) / _maxAngle;
						float _animAngle	= _animator.GetCurrentAnimatorStateInfo(0).normalizedTime - Mathf.Abs(_actVal / _maxAngle);
						// Back toward the higher rest value, the modifier falls as time nears
						// rest.
						float _animationSpdModifier = 1.03f -(_animAngle / _targetAngleCoe);
						if (_animationSpdModifier > 1f) {
							_animationSpdModifier = 1f;
						}

						_animator.SetFloat("spd", _animationSpd * _animationSpdCoe * _animationSpdModifier);
					}
				}
			}
		}
	}

	private bool onceSw;

	//ステータスのノードを検索
	//name汚染が前提なのでrootを検索して情報をゲット
	private IEnumerator getStatus (){
		// Place 2 reads the status from the root's "Player3" child, and places above 2 use the
		// shared commonVariables status; both mark the part as left. Other places use the root
		// object's own machineStatus.
		if(commonVariables._currentPlace == 2) {
			_status	= transform.root.transform.FindChild("Player3").GetComponent<machineStatus>();
			isLeft	= true;
		} else if(commonVariables._currentPlace > 2) {
			_status	= commonVariables._machineStatus;
			isLeft	= true;
		} else {
			_status	= transform.root.GetComponent<machineStatus>();
		}
		yield return null;
		// Clearing the lock a frame later lets Update fetch again if the status later becomes
		// null.
		_getStatusLock	= false;
		// After 3 s, onceSw ensures the animation coroutines start only once, even if getStatus
		// runs again.
		yield return new WaitForSeconds(3f);

		if(onceSw) {
			yield break;
		}
		onceSw	= true;

		StartCoroutine(animSpeedCtrler());

		StartCoroutine(animationProcess());

	}

	//_animspdを常時調整
	private IEnumerator animSpeedCtrler() {
		while (true) {
			
			// The factor is 3% of the travel, so rest 0 and action 50 give 1.5, and zero travel
			// falls back to 1. It refreshes every 2 s and stops updating when _currentPlace is 1.
			_animationSpdCoe	= Mathf.Abs(_startVal - _actVal) * 0.03f;

			if(_animationSpdCoe == 0 ) {
				_animationSpdCoe = 1f;
			}
			yield return new WaitForSeconds(2);
			if(commonVariables._currentPlace == 1) {
				break;
			}
		}
	}

	private void movingLimiter() {
		float _animAngle	= _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
	}

}
