/*
 * Tracks one machine's race progress through checkpoints named "chk" plus a number. Update
 * accumulates race time and, every 0.25 s, stores the distance to the next checkpoint.
 * OnTriggerEnter advances _currentPos on the next checkpoint in sequence, or counts a lap when
 * checkpoint 1 follows the last one. Split times go into the shared _timePlayer table, a row per
 * machine and a column per checkpoint, with column 0 for the final time. chkCurrentRank ranks by
 * lap then split time and syncs online; goalProcess ends this machine's race once laps exceed
 * _maxLap.
 */
using UnityEngine;
using System.Collections;

public class chkPointReceiver : MonoBehaviour {
	public machineStatus _status;
	public float _racingTime;
	public int _currentPos;
	public int _currentLap;
	int _currentRank;
	bool _racingEnd;
	Transform _goalPos;
	public photonSender _sender;
	bool _voiceOnce;
	public machineInitialize _machineInit;
	float _rankSptTimer;

	//---init---
	void Start(){
		_currentPos = 1;
		_currentLap = 1;
		_racingEnd = false;

		// Clears this machine's whole row of split times, column 0 included.
		for (int i = 0, l = commonVariables._timePlayer.GetLength (1); i < l; i++) {
			commonVariables._timePlayer [_status._myNumber, i] = 0.0f;
		}
		commonVariables._timePlayer [_status._myNumber, 0] = 0.0f;
		commonVariables._currentRank = 1;

		_currentRank = 1;
	}

	//---timeadd---
	void Update () {
		// Timing runs only while this machine is racing and _currentPlace is 1; status 4 stops it,
		// and any status from 2 upward other than 4 adds time.
		if (!_racingEnd && commonVariables._currentPlace == 1) {
			if (commonVariables._cv_raceStatus == 4) {
				_racingEnd = true;
			} else if (commonVariables._cv_raceStatus >= 2) {
				_racingTime += Time.deltaTime;

				// For machine 0 a nonzero _lockRank overrides the computed rank.
				if (_status._myNumber == 0 && commonVariables._lockRank != 0) {
					_currentRank = commonVariables._lockRank;
					commonVariables._currentRank = _currentRank;
				}

				// _voiceOnce plays the first-place voice once each time the rank becomes 1 and
				// resets when it leaves 1.
				if (!_voiceOnce && commonVariables._currentRank == 1) {
					_voiceOnce = true;
					SoundManager.Instance.PlayVoice(config._voiceType, 15);
				} else if (commonVariables._currentRank != 1) {
					_voiceOnce = false;
				}
			}

			_rankSptTimer += Time.deltaTime;
			if (_rankSptTimer > 0.25f) {
				_rankSptTimer = 0.0f;

				//---Calc Distance---
				if (GameObject.Find ("chk" + (_currentPos + 1).ToString ("d2")) != null) {
					_goalPos = GameObject.Find ("chk" + (_currentPos + 1).ToString ("d2")).transform;

				} else {//if current is goal point
					_goalPos = GameObject.Find ("chk01").transform;
				}
				commonVariables._endDistance [_status._myNumber] = Vector3.Distance (transform.position, _goalPos.position);//length
			}

			//---force goal---
			if (_machineInit._isMine && config._usingDebug && Input.GetKeyDown (KeyCode.F3)) {
				// Debug-only forced goal; the machine index is the first character of the object
				// name as a 1-based digit.
				goalProcess (10.0f, int.Parse (_status.gameObject.name.Substring (0, 1)) - 1);
				Debug.Log ("#Force Player Goal");
			}
		}
	}

	//---check point process---
	void OnTriggerEnter (Collider col) {

		if (!_racingEnd) {
			if (_status._photonview.isMine || PhotonNetwork.offlineMode) {
				Debug.Log ("#cpr OnTriggerEnter");
				if (commonVariables._raceMode == 3) {
					if (_status._myNumber != 0) {
						return;
					}
				}

				// Only colliders named chk… count; the rest of the name is parsed as the number,
				// so chk07 gives 7.
				if (col.name.Substring (0, 3) != "chk") {
					return;
				}

				int _chkPos = int.Parse (col.name.Substring (3));
				if (_chkPos == 1) {
					_goalPos = col.transform;
				}

				// Stays 0 offline; online it is the leading 1-based digit of the AI object's name
				// or the owner's nickname, minus one.
				int _myIndexNumber = 0;
				if (!PhotonNetwork.offlineMode) {
					if (_status._photonview.isSceneView) {//ai
						_myIndexNumber = int.Parse (_status.gameObject.name.Substring (0, 1)) - 1;
					} else {
						_myIndexNumber = int.Parse (_status._photonview.owner.NickName.Substring (0, 1)) - 1;
					}
				}


				// Time is rounded to hundredths, e.g. 12.347 becomes 12.35. Hits out of sequence
				// match neither branch and only refresh the shared values below.
				if (_currentPos + 1 == _chkPos) {//correct

					//---calc---
					float tt = Mathf.Round (_racingTime * 100.0f) * 0.01f;
					commonVariables._timePlayer [_status._myNumber, _chkPos] = tt;
					_currentPos = _chkPos;

					// The coroutine has no yield before its end, so it finishes here and
					// _currentRank is already updated for the copy below.
					StartCoroutine ("chkCurrentRank");


				} else if (_currentPos > _chkPos && _chkPos == 1 && _currentPos == commonVariables._maxChkPoints) {//reach goal

					//---calc time---
					for (int i = 1; i < commonVariables._timePlayer.GetLength (1); i++){
						commonVariables._timePlayer [_status._myNumber, i] = 0.0f;
					}

					if (commonVariables._isOnline) {
						_sender._pv.RPC ("rankDataRefresh", PhotonTargets.Others, _status._myNumber);
					}
					float tt = Mathf.Round (_racingTime * 100.0f) * 0.01f;
					commonVariables._timePlayer [_status._myNumber, _chkPos] = tt;
					_currentPos = 1;

					//---calc lap---
					_currentLap ++;
					commonVariables._lapPlayer [_status._myNumber] = _currentLap;//今のラップをideに保存して参照できるように
					// _currentLap is already incremented, so with _maxLap 3 the goal fires when
					// the counter reaches 4, and message 3 is set when it reaches 3.
					if (_currentLap > commonVariables._maxLap) {
						if (commonVariables._cv_raceStatus != 4) {
							goalProcess (tt, _myIndexNumber);
						}
					}

					//---mesNu---
					if (PhotonNetwork.offlineMode) {
						if (_status._myNumber == _myIndexNumber && _currentLap == commonVariables._maxLap) {
							racingUI._mesNumber = 3;
						}
					} else {
						if (_status._photonview.isMine && !_status._photonview.isSceneView && _currentLap == commonVariables._maxLap) {
							racingUI._mesNumber = 3;
						}
					}


					StartCoroutine ("chkCurrentRank");


				}



				//---発射端末のみにデータを更新してIDEにもセット---
				if (_currentRank != 0) {
					if (PhotonNetwork.offlineMode) {
						if (_status._myNumber == _myIndexNumber) {
							commonVariables._currentLap = _currentLap;
							commonVariables._currentRank = _currentRank;
							commonVariables._currentPos = _currentPos;
						}
					} else {
						if (_status._photonview.isMine && !_status._photonview.isSceneView) {
							commonVariables._currentLap = _currentLap;
							commonVariables._currentRank = _currentRank;
							commonVariables._currentPos = _currentPos;
						}
					}

					_status._currentRank = _currentRank;
				}

			}
		}

	}

	//---check current rank---
	System.Collections.IEnumerator chkCurrentRank () {
		// Counts machines ahead: those on a later lap, and those on the same lap with a nonzero,
		// smaller time at this checkpoint. E.g. 40.10 here against 39.80 there adds one; a machine
		// not yet there has 0 and is not counted.
		int _bcRanking = 0;
		for (int i = 0; i < commonVariables._currentRacingPlayerNumbers; i++) {
			if (commonVariables._lapPlayer [i] > _currentLap) {
				_bcRanking++;
			} else if (commonVariables._lapPlayer [i] == _currentLap) {
				float _time1 = commonVariables._timePlayer [_status._myNumber, _currentPos];
				float _time2 = commonVariables._timePlayer [i, _currentPos];
				if (_time2 != 0.0f && _time1 > _time2) {
					_bcRanking++;
				}
			}
		}
		if (commonVariables._lockRank == 0) {
			_currentRank = _bcRanking + 1;
		}



		if (!PhotonNetwork.offlineMode) {
			float _time1 = commonVariables._timePlayer [_status._myNumber, _currentPos];
			_sender._pv.RPC ("syncCurrentRank", PhotonTargets.Others, new object[]{_status._myNumber, _currentPos, _time1, _currentLap});
		}

		yield break;
	}

	/// <summary>
	/// Stores the final time in column 0 and sets status 3; the goal flag and message 4 apply only
	/// to this client's own machine.
	/// </summary>
	void goalProcess (float time, int _mn) {
		_racingEnd = true;
		commonVariables._timePlayer [_status._myNumber, 0] = time;
		commonVariables._cv_raceStatus = 3;

		if (!PhotonNetwork.offlineMode) {
			_sender._pv.RPC ("syncFinalTime", PhotonTargets.Others, new object[]{_status._myNumber, time});
		}


		if (PhotonNetwork.offlineMode) {
			if (_status._myNumber == _mn) {
				commonVariables._goalMe = true;
				if (commonVariables._cv_raceStatus == 3) {
					racingUI._mesNumber = 4;
				}
			}
		} else {
			if (_status._photonview.isMine && !_status._photonview.isSceneView) {
				commonVariables._goalMe = true;

				if (commonVariables._cv_raceStatus == 3) {
					racingUI._mesNumber = 4;
				}
			}
		}
	}
}
