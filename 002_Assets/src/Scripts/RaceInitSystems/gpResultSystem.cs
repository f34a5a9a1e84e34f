/*
 * Drives the Grand Prix result scene. Start marks race status 4 and runs setupResult, which places
 * the top three machines and waits out the camera animation. It then finds the local player's
 * rank, adds prize money and rating, saves, and reveals the result UI. Online, each client writes
 * "state" = 4 every frame while that UI is visible. The master client waits until every
 * non-rejected player reports 4, then after a delay sends exitRaceOnline to the others and returns
 * to the lobby itself.
 */
using UnityEngine;

public class gpResultSystem : MonoBehaviour {
	public PhotonView _photonview;
	public GameObject _resultObj;
	public GameObject _resultUI;
	public GameObject _connectingSysObj;
	public UILabel[] _nameLabel;
	public UILabel _myResultLabel;
	public UILabel _myRankLabel;
	public GameObject _nextBtn;
	public GameObject _againBtn;
	public GameObject _nextLoadingText;
	public GameObject[] _Players;
	public GameObject _mainCam;
	bool _onlineGotoNext;


	private ExitGames.Client.Photon.Hashtable _myProperties;

	// Use this for initialization
	void Start () {
		// Status 4 is the result phase, which courseLapEffects also checks.
		commonVariables._cv_raceStatus = 4;

		StartCoroutine (setupResult ());

		Cursor.visible = true;
	}

	void Update () {
		if (commonVariables._isOnline && _resultUI.activeInHierarchy) {
			// The property is rewritten every frame once the result UI shows, so late joiners of
			// the check still see 4.
			_myProperties = PhotonNetwork.player.CustomProperties;
			_myProperties ["state"] = 4;
			PhotonNetwork.player.SetCustomProperties (_myProperties);

			if (PhotonNetwork.isMasterClient && !_onlineGotoNext) {
				bool _anyoneNotReady = false;
				for (int i = 0; i < PhotonNetwork.room.PlayerCount; i++) {
					if (NetworkSync.IsRejectID (PhotonNetwork.playerList [i].ID)) {
						continue;
					}
					ExitGames.Client.Photon.Hashtable __properties = PhotonNetwork.playerList [i].CustomProperties;
					// This unboxing cast needs "state" to hold an int for every counted player.
					if ((int)__properties ["state"] != 4) {
						_anyoneNotReady = true;
					}
				}

				if (!_anyoneNotReady) {
					//次へ
					_onlineGotoNext = true;
					StartCoroutine (exitRaceDelay ());
				}
			}
		}
	}

	System.Collections.IEnumerator setupResult () {
		myAnimControl._setWpPose = false;
		commonVariables._fleezeControl = 0; //fleeze

		commonVariables._alwaysRepaintMode = true;

		yield return null;
		if (commonVariables._isOnline) {
			// Online, the player cannot continue manually; the master client drives the exit.
			_nextBtn.SetActive (false);
			_againBtn.SetActive (false);
			_nextLoadingText.SetActive (true);
		}

		int playerNum = commonVariables._currentRacingPlayerNumbers;

		//---setup racers---
		for (int i = 0; i < 3; i++) {
			// Slot i is finishing place i, and 99 marks an empty place. Offline, a rank entry of 0
			// is the local player, named with a one-character prefix "0".
			if (i < playerNum && commonVariables._gpPlayerRanks [i] != 99) {
				machineInitialize _imn = _Players [i].GetComponent<machineInitialize> ();
				if (commonVariables._isOnline) {
					machineStatus _m = _Players [i].GetComponent<machineStatus> ();
					_m._myNumber = commonVariables._gpPlayerRanks [i];
				} else {
					_imn._fixedTransform = true;
					if (commonVariables._gpPlayerRanks [i] == 0) {
						_imn._isMine = true;
						_Players [i].name = "0" + playerParameter._networkName;
					} else {
						machineStatus _m = _Players [i].GetComponent<machineStatus> ();
						_m._myNumber = commonVariables._gpPlayerRanks [i];
					}
				}
			} else {
				_Players [i].SetActive (false);
			}
		}

		//---slow cam animation---
		_resultObj.SetActive (true);
		yield return new WaitForSeconds (4.0f);

		while (true) {
			yield return null;
			// Control is set to 0 above, so this passes on the first frame unless the value was
			// raised above zero meanwhile.
			if (commonVariables._fleezeControl <= 0) {
				break;
			}
		}

		myAnimControl._setWpPose = true;

		//---setup names---
		for (int i = 0; i < 3; i++) {
			if (i < playerNum && commonVariables._gpPlayerRanks [i] != 99) {
				// Drops the one-character prefix that player object names carry.
				_nameLabel [i].text = _Players [i].name.Substring (1);
			} else {
				_nameLabel [i].text = string.Empty;
			}
		}

		//---my sequence---
		commonVariables._currentRank = 99;
		int _myID = 0;
		if (!PhotonNetwork.offlineMode) {
			// The nickname's first character is a 1-based player number, so "3..." gives ID 2 to
			// match against _gpPlayerRanks. If there is no match, the rank stays 99.
			_myID = int.Parse (PhotonNetwork.player.NickName.Substring (0, 1)) - 1;
		}
		for (int i = 0; i < 3; i++) {
			if (_myID == commonVariables._gpPlayerRanks [i]) {
				commonVariables._currentRank = i;
			}
		}

		// For a base of 1000, 1st gets 3000, 2nd gets 2500, 3rd gets 2000, and out of ranks gets
		// 500 through integer halving.
		int __prize = commonVariables._basePrize;
		if (commonVariables._currentRank == 2) {
			__prize = Mathf.RoundToInt (__prize * 2.0f);
		} else if (commonVariables._currentRank == 1) {
			__prize = Mathf.RoundToInt (__prize * 2.5f);
		} else if (commonVariables._currentRank == 0) {
			__prize *= 3;
		} else {
			__prize /= 2;
		}
		playerParameter._currentMoney += __prize;


		if (!PhotonNetwork.offlineMode) {
			//---set rating---
			int _numOfRealPlayer = 0;	//player number (without ai)

			// Nicknames starting with "#" are left out of the real-player count.
			foreach(PhotonPlayer p in PhotonNetwork.playerList)
				if(p.NickName.Substring(0,1) != "#")
					_numOfRealPlayer++;


			// With 4 real players, 1st gets (2-0)*15 = +30 and 3rd gets 0. Rank 99 gives (2-99)*15
			// = -1455, which is clamped to -30.
			int __addRating = ((_numOfRealPlayer / 2) - commonVariables._currentRank) * 15;
			if (__addRating < -30) {
				__addRating = -30;
			}
			playerParameter._currentRating += __addRating;
		}
		playerParameter.savePlayerData ();

		//---for single test data---
		if (commonVariables._raceMode == 2) {
			Debug.Log ("#save single race result");
			// The key is "level_num" and the stored place is 1-based, so out of ranks stores 100.
			playerParameter.saveSingleData (
				true, 
				commonVariables._singleSelectLv + "_" + commonVariables._singleSelectNum,
				commonVariables._currentRank + 1);
		}

		_myResultLabel.text = "Capital: +" + __prize;
		if (commonVariables._currentRank == 0) {
			_myRankLabel.text = "YOUR RECORD - 1st";
		} else if (commonVariables._currentRank == 1) {
			_myRankLabel.text = "YOUR RECORD - 2nd";
		} else if (commonVariables._currentRank == 2) {
			_myRankLabel.text = "YOUR RECORD - 3rd";
		} else {
			_myRankLabel.text = "YOUR RECORD - Out of Ranks";
		}

		//---show message window with small delay---
		yield return new WaitForSeconds (1.5f);

		//---result msg---
		if (commonVariables._currentRank == 0) {
			SoundManager.Instance.PlayVoice (config._voiceType, 18);
		} else if (commonVariables._currentRank == 1 || commonVariables._currentRank == 2) {
			SoundManager.Instance.PlayVoice (config._voiceType, 17);
		} else {
			SoundManager.Instance.PlayVoice (config._voiceType, 16);
		}

		_connectingSysObj.SetActive (false);
		_mainCam.SetActive (true);
		// From this point, Update begins reporting state 4 when online.
		_resultUI.SetActive (true);

		yield return null;
		commonVariables._alwaysRepaintMode = false;

	}

	//---player left---

	void OnPhotonPlayerDisconnected (PhotonPlayer player) {
		// The cast needs an "obs" bool on the player; only non-observers are logged, with their
		// prefix stripped.
		if (!(bool)player.CustomProperties ["obs"]) {
			Debug.Log ("Left Racing Player: " + player.NickName.Substring (1));
		}
	}

	//---error process---

	void OnDisconnectedFromPhoton () {
		Debug.Log ("OnDisconnectedFromPhoton");
		networkErrorProcess ();
	}

	void networkErrorProcess () {
		// Error 1 is recorded and race variables are reset before going to the loading scene with
		// the lobby as target.
		commonVariables._errNumber = 1;
		commonVariables.initVarAfterRace ();
		commonVariables._loadSceneName = "omLobby";
		commonVariables._currentPlace = 0;
		UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
	}

	public void endRace () {
		SoundManager.Instance.PlaySE (3);
		commonVariables._loadSceneName = "mainMenu";
		commonVariables._currentPlace = 0;
		playerParameter.saveAcvData ();
		UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
	}

	System.Collections.IEnumerator exitRaceDelay () {
		// Keeps the results on screen for 7.5 s before everyone leaves.
		yield return new WaitForSeconds (7.5f);

		// Other clients get the same reset through exitRaceOnline, but only the master unlocks the
		// achievement and saves achievement data here.
		_photonview.RPC ("exitRaceOnline", PhotonTargets.Others);
		commonVariables.initVarAfterRace ();
		commonVariables._loadSceneName = "omLobby";
		commonVariables._currentPlace = 0;
		SteamAchievements.UnlockAchievement("ACHIEVEMENT_02");
		playerParameter.saveAcvData ();
		UnityEngine.SceneManagement.SceneManager.LoadScene("loading");

	}

	[PunRPC]
	public void exitRaceOnline () {
		commonVariables.initVarAfterRace ();
		commonVariables._loadSceneName = "omLobby";
		commonVariables._currentPlace = 0;
		UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
	}
}
