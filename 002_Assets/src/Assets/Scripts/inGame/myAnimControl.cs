/*
 * Drives a machine's Animator from its machineStatus. Steering, boost, turn, lock-on and crash
 * layers are blended by weights that ease in and out. Only the owner or an offline machine
 * computes these values and the two-character sync code, while the crash blend runs for every
 * machine. Time collects in _runningTimer and is applied only after a load wait (0 for the local
 * player, 0.2 s otherwise), then reset. Once race status is 4 and _setWpPose is set, the machine
 * leaves this loop for a frozen podium pose; _forcePoseModeRf replays the pose separately.
 */
using UnityEngine;
using System.Collections;

public class myAnimControl : MonoBehaviour {
	public bool _isMine;//自分か
	public Animator myAnim;
	public GameObject _playerModelInner;//炎エフェクトに計算されるエンジンの回転
	public GameObject _camPivot;//カメラピボット
	public machineStatus _machineStatus;//プレイヤーのステータス
	public PhotonAnimatorView _animView;//アニメーションの同期
	public battleSoundsController _sound;//機体のサウンド
	public bool _forcePoseMode;//固定ポーズモード
	public bool _forcePoseModeRf;//固定ポーズ起動
	private float bstWeight;//アニメブーストのウェイト
	private float _angleChgWeight;//切り返しのウェイト
	private bool _angleChgEnabled;//切り返しのオンオフ
	private bool _onceRunning;//起動時の1回だけスイッチ
	private float _runningTimer;//待機モードウェイト係数
	private float _breakWeight;//系の修復のウェイト(犮）
	private float _lockAxis;
	private bool _setWpOnce;
	/// <summary>
	/// Static, so one value moves every instance toward the podium pose.
	/// </summary>
	public static bool _setWpPose;
	private float _assemTimer;//起動時アセンブリ部分アニメ用
	private bool _assemSwBst;//起動時の適当なブーストスイッチ
	public PhotonView _photonview;//ビューID(debug用)
	public string syncAnimCode = "00";
	public PhotonTransformView _ptv;
	public GameObject _audioListener;
	/// <summary>
	/// Slot 0 remembers the last "t_y" sent, so the parameter is set only when it changes.
	/// </summary>
	private float[] _valueLogs = new float[4];

	void Start () {
		bstWeight		= 0f;
		_angleChgWeight = 0f;
		_angleChgEnabled= false;
		_onceRunning	= false;
		// A random head start of up to 0.15 s offsets the first batched update between machines.
		_runningTimer	= UnityEngine.Random.Range(0f, 0.15f);
		syncAnimCode	= "00";
	}
	

	void Update () {
		// Animation is only driven while _currentPlace is below 2.
		if (commonVariables._currentPlace >= 2 ) {
			return;
		}

		// Sets "ready" once, on the first frame the race status is 2.
		if (commonVariables._cv_raceStatus == 2 && !_onceRunning ) {
			myAnim.SetBool("ready", true);
			_onceRunning = true;
		}

		if (commonVariables._cv_raceStatus != 4 && !_setWpOnce) {

			float _loadWait = 0.2f;
			if(_isMine){
				_loadWait = 0f;
			}

			_runningTimer	+= Time.deltaTime;
			if(_runningTimer > _loadWait) {

				// Only the owner, or any machine in offline mode, computes steering and layer
				// blends.
				if(PhotonNetwork.offlineMode || _photonview.isMine) {
					// Delayed axes chase the raw input by the batched time. With a 0.02 s batch, x
					// closes 10% of the gap and y closes 16%.
					_machineStatus._xAxisDelay	+= (_machineStatus._xAxis - _machineStatus._xAxisDelay) * 5 * _runningTimer;
					_machineStatus._yAxisDelay	+= (_machineStatus._yAxis - _machineStatus._yAxisDelay) * 8 * _runningTimer;

					myAnim.SetFloat("r_y", _machineStatus._yAxisDelay);

					//旋回のSE調整
					_sound._corneringSnd.volume	= config._sSEvol * 0.1f * Mathf.Abs(_machineStatus._xAxisDelay) * 0.4f;
					if(_sound._corneringSnd.volume > config._sSEvol * 0.1f ) {
						_sound._corneringSnd.volume	= config._sSEvol * 0.1f;
					}

					// While boosting, steer goes to "b_x" and the boost layer weight rises at 4
					// per second. Otherwise steer goes to "r_x" and the weight falls at 2 per
					// second.
					if (_machineStatus._enabledBst)	{
						myAnim.SetFloat("b_x", _machineStatus._xAxisDelay);
						if(bstWeight < 1f ) {
							bstWeight	+= _runningTimer * 4;
						}
						_machineStatus._animBst	= true;
					}
					else {
						if(bstWeight > 0f ) {
							bstWeight	-= _runningTimer * 2;
						}
						myAnim.SetFloat("r_x", _machineStatus._xAxisDelay);
						_machineStatus._animBst	= false;
					}

					myAnim.SetLayerWeight(1, bstWeight);

					if(_machineStatus._lockProgress >= 1f) {
						// Lock-on offset eases toward 3.5 times the lock-on angle once lock
						// progress reaches 1, and back to zero otherwise, moving six times the
						// remaining gap per second.
						_lockAxis	+= ((_machineStatus._lockonAngle * 3.5f * 1f) - _lockAxis) * 6 * Time.deltaTime;
					} else {
						_lockAxis	+= ((0) - _lockAxis) * 6 * Time.deltaTime;
					}

					// Layer 3 blends in toward about 0.8 while there is side steer, a lock-on
					// offset or a turn. "t_y" is -1 during a turn or at its start, and 1
					// otherwise.
					if(Mathf.Abs(_machineStatus._xAxis2Delay) > 0.1f || Mathf.Abs(_lockAxis) > 0.1f || _machineStatus._isTurned || _machineStatus._isTurnStart) {
						if(_angleChgWeight < 0.8f ) {
							_angleChgWeight	+= _runningTimer * 3;
							myAnim.SetLayerWeight(3, _angleChgWeight);
						}
						myAnim.SetFloat("t_x", _machineStatus._xAxis2Delay + _lockAxis);

						float _skt_sw	= 1f;
						if(!_machineStatus._isTurned && _machineStatus._isTurnStart ) {
							_skt_sw	= -1;
						} else if(_machineStatus._isTurned) {
							_skt_sw	= -1;
						} else {
						}
						if(_skt_sw != _valueLogs[0] ) {
							_valueLogs[0]	= _skt_sw;
							myAnim.SetFloat("t_y", _skt_sw);
						}
					} else {
						if(_angleChgWeight > 0f ) {
							_angleChgWeight	-= _runningTimer * 3;
							myAnim.SetLayerWeight(3, _angleChgWeight);
						}
					}

					// The inner model keeps its x rotation, and yaw and roll follow the delayed
					// steer. For example, _xAxisDelay 1 and _xAxis2Delay 0 give yaw 15 and roll
					// -26 degrees.
					_playerModelInner.transform.localRotation = Quaternion.Euler(
						_playerModelInner.transform.localEulerAngles.x,
						_machineStatus._xAxis2Delay * 30 + _machineStatus._xAxisDelay * 15,
						_machineStatus._xAxisDelay * -26
						);

					// The standby timers feed layers 4 and 5 directly as weights.
					myAnim.SetLayerWeight(4, _machineStatus._standbyTimerL);
					myAnim.SetLayerWeight(5, _machineStatus._standbyTimerR);

					if(_machineStatus._isTurned) {
						myAnim.SetFloat("bstEase", _angleChgWeight * 2.5f);
					} else {
						myAnim.SetFloat("bstEase", bstWeight);
					}
					// Two-state blend on layer 8. State 0 ramps _jkrWeight up while _jkrEnabled,
					// with the layer at ten times the value so it saturates after 0.1 s, and
					// switches to state 1 at 2. State 1 ramps down, holds at 0, and returns to
					// state 0 only once _jkrEnabled is off.
					if(_jkrState == 0) {
						if(_machineStatus._jkrEnabled) {
							_jkrWeight += Time.deltaTime;
							myAnim.SetLayerWeight(8, _jkrWeight * 10);
							myAnim.SetInteger("jkrAct", 1);
							if(_jkrWeight > 2f) {
								_jkrWeight	= 2f;
								_jkrState	= 1;
							}
						}
					} else if (_jkrState == 1) {
						_jkrWeight -= Time.deltaTime;
						if(_jkrWeight <= 0) {
							_jkrWeight	= 0;
							myAnim.SetInteger("jkrAct", 0);
						}
						if(!_machineStatus._jkrEnabled) {
							_jkrState = 0;
						}
						myAnim.SetLayerWeight(8, _jkrWeight);
					}
					syncAnimCode = generateSyncCode();
				}

				//大破
				if(_machineStatus._currentHealth <= 0 && !_machineStatus._enabledOverride) {
					myAnim.SetInteger("revival", 1);
					myAnim.SetLayerWeight(6, _breakWeight);
					if(_breakWeight <= 3f) {
						_breakWeight	+= _runningTimer * 5;
					}
				} else {
					myAnim.SetInteger("revival", 0);
					myAnim.SetLayerWeight(6, _breakWeight);
					if(_breakWeight > 0f) {
						_breakWeight	-= _runningTimer * 3;
					}
				}

				// Resetting here makes the next batch measure only the time since this update.
				_runningTimer		= 0f;

			}
		} else if (_setWpPose && !_setWpOnce) {//戦いの終わった者は速やかに退場してよろしい
			// Podium entry runs once: the listener and cornering sound are silenced, and
			// _setWpOnce keeps both branches from running again.
			_audioListener.SetActive(false);
			_sound._corneringSnd.volume	= 0f;
			_setWpOnce	= true;
			StartCoroutine(setPodiumPose(_machineStatus._winPose));
		}

		// Replays the show room pose once each time _forcePoseModeRf is raised while
		// _forcePoseMode is on.
		if (_forcePoseMode && _forcePoseModeRf) {//強制ポーズモード関数をリセットポーズにリセット
			_forcePoseModeRf	= false;
			StartCoroutine(setShowRoomPose());
		}

	}

	private float _jkrWeight;
	private int _jkrState;

	//3-5 アニメーション同期のコード生成
	private string generateSyncCode() {
		// The code is the boost digit followed by the side-boost digit. Boost with side boost left
		// (_sbstLR < 0) gives "11", and neither gives "00".
		string returnStr;

		//0,1  b or r
		string _bstSw = "0";
		if(_machineStatus._enabledBst) {
			_bstSw = "1";
		}

		//2,3  l or r or n
		string _sbstSw = "0";
		if(_machineStatus._enabledSbst) {
			if(_machineStatus._sbstLR < 0) {
				_sbstSw = "1";
			} else {
				_sbstSw = "2";
			}
		}

		returnStr			= _bstSw + _sbstSw;

		return returnStr;
	}





	//3-8 抜き出し ポーズを取らせてフリーズ
	private IEnumerator setPodiumPose(int poseNum) {
		// Removing the Photon animator and transform views stops them syncing this machine before
		// the pose is set. Destroy completes at the end of the frame, hence the yield.
		Destroy(_animView);
		Destroy(_ptv);
		yield return null;
		myAnim.SetInteger("pose", poseNum);
		myAnim.SetLayerWeight(7, 1f);
		_playerModelInner.transform.localRotation = Quaternion.identity;
		yield return new WaitForSeconds(2f);
		// After 2 s to reach the pose, speed 0 freezes the animator.
		myAnim.speed	= 0f;
	}

	private IEnumerator setShowRoomPose() {
		// Speed is restored first because an earlier pose may have frozen it. Pose 0 holds for
		// half a second as a reset before the win pose plays.
		myAnim.speed	= 1f;
		myAnim.SetInteger("pose", 0);
		yield return new WaitForSeconds(0.5f);
		myAnim.SetInteger("pose", _machineStatus._winPose);
		myAnim.SetLayerWeight(7, 1f);
		yield return new WaitForSeconds(2f);
		myAnim.speed	= 0f;
	}

}
