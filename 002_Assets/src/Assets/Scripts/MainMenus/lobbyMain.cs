/*
 * Runs the online lobby scene. It connects to a Photon region and lists the open rooms every ten
 * seconds. It creates or joins rooms, and inside a room it shows the players, CPU slots, courses
 * and expected prize until the master client starts the race. State shared with other scenes lives
 * in the static commonVariables and playerParameter classes, while per-client settings travel as
 * Photon player custom properties and room-wide CPU and course slots travel through the RPC
 * methods near the end. Update does the periodic in-room work every 0.3 s, and coroutines handle
 * the room list, room header, course rotation, main/sub machine swapping and reconnection, which
 * is gated by commonVariables._errNumber.
 */
using UnityEngine;
using System.Collections;
using Hashtable = ExitGames.Client.Photon.Hashtable;             // Hashtableを使用するため
using System.Collections.Generic;          //Dictionary、およびHashtableを使用するため
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Photon.PunBehaviour supplies the overridable callbacks used here, such as OnJoinedRoom and
/// OnPhotonPlayerConnected; the private OnPhoton... and OnConnectionFail methods without override
/// are called by Photon by method name.
/// </summary>
public class lobbyMain : Photon.PunBehaviour
{

    public UILabel _uiMachineName;
    /// <summary>
    /// Text for _uiMachineName; Update copies it to the label each frame and then rebuilds it from
    /// _currentlyShowMain with a [MAIN] or [SUB] prefix.
    /// </summary>
    private string _uiMachineNameTmp;
    public UILabel _uiMachineWeight;
    public UILabel _uiMachineInfo;

    public UIButton _uiMachineLoadBtn;
    public UIButton _uiRegionBtn;

    public UIButton _uiCreateBtn;
    public UIButton _uiMachineDesignBtn;

    public TweenAlpha _uiRoomlistTw;
    public UILabel _uiRoomTopInfo;
    public Transform _uiRoomListParent;

    public UIInput _uiRoomCrName;
    public UIInput _uiRoomCrPass;

    public UILabel _uiRoomCrRaceruleValue;
    public UILabel _uiRoomCrRacecountValue;
    public UILabel _uiRoomCrRsValue;
    public UILabel _uiRoomCrHndValue;
    //選択項目
    private int _selectCrRacerule;
    /// <summary>
    /// _selectCrRacerule is 0 for SINGLE and 1 for TEAM. _selectCrRacecount is the number of races
    /// minus one, kept in 0..8 by the buttons so it indexes the nine-entry
    /// commonVariables._courseNumbers; inside a room refreshRoomData overwrites it from the room's
    /// "round" property.
    /// </summary>
    private int _selectCrRacecount;
    /// <summary>
    /// _selectCrRs and _selectCrHnd become the room properties "rs" and "hnd"; reverse shift starts
    /// enabled, handicap disabled.
    /// </summary>
    private bool _selectCrRs = true;
    private bool _selectCrHnd;

    /// <summary>
    /// Blocks repeated createRoom clicks; cleared in Start, OnPhotonCreateRoomFailed, leaveRoom,
    /// OnLeftRoom and connectionFailProcess.
    /// </summary>
    private bool _createRoomLock;

    public TweenAlpha _uiInRoomTw;
    public UILabel _uiInRoomName;
    public UISprite _uiInRoomCoursePic;
    public UILabel _uiInRoomCourseInfo;
    public UILabel _uiInRoomPrize;
    public UILabel _uiInRoomRaceInfo;
    /// <summary>
    /// Six entries each, one per slot; Update fills slot i from PhotonNetwork.playerList[i] while i
    /// is below the non-observer count, and from commonVariables._cpuUsing[i] otherwise.
    /// </summary>
    public UILabel[] _uiInRoomPlayersName;
    public UILabel[] _uiInRoomPlayersInfo;
    public GameObject[] _uiInRoomPlayersReady;
    public chatSystem _chatSys;

    public GameObject _uiInRoomPcd;
    public GameObject _uiInRoomPcdPlayer;
    public GameObject _uiInRoomPcdCPU;
    public UILabel _uiInRoomPcdPlayerInfo;
    public UILabel _uiInRoomPcdCpuInfo;
    public GameObject _uiInRoomPcdPlayerKickBtn;
    /// <summary>
    /// Slot whose detail panel was opened last; playerKick, the cpu buttons and playerDetailClose
    /// all act on this index.
    /// </summary>
    private int _pcdCurrentShowNumber;
    public GameObject _uiInRoomPcdCpuBtns;

    public GameObject _debugView;
    public UILabel _debugLabel;

    /// <summary>
    /// One entry per RoomInfo of the last refresh; entries for closed rooms stay null because no
    /// bar is created for them.
    /// </summary>
    private GameObject[] _uiRoomListObj = new GameObject[0];
    /// <summary>
    /// Kept so OnLeftRoom can stop the running list loop before starting a fresh one, so two loops
    /// never rebuild the same bars.
    /// </summary>
    private IEnumerator _refreshRoomlistRoutine;

    public GameObject _errPanel;
    public GameObject _err01;
    public GameObject _errReConnect;
    /// <summary>
    /// _reconnectOnce keeps Update from starting a second reconnectProcess while one runs;
    /// _reconnectFailed is raised by connectionFailProcess when a failure arrives during
    /// reconnection, telling the running coroutine to quit so Update starts it over.
    /// </summary>
    private bool _reconnectOnce;
    private bool _reconnectFailed;

    public UILabel _csSelectedCourses;
    public UILabel _csName;
    public UILabel _csLaps;
    public UISprite _csPic01;
    public UISprite _csPic02;
    /// <summary>
    /// Course slot that the next csSelect call writes, from 0 up to _selectCrRacecount.
    /// </summary>
    private int _csCurrentSelectPos;

    /// <summary>
    /// Which machine is displayed, main or sub; flipped by changeMachineMainSub and read by Update
    /// for the name label.
    /// </summary>
    private bool _currentlyShowMain = true;

    /// <summary>
    /// True while a changeMachineMainSub coroutine is alive, so Update keeps at most one running.
    /// </summary>
    private bool _runningMachineChange;

    public buildMachine _buildMachine;
    public machineBuildingData _buildData;
    public buildWeapon _buildLwep;
    public buildWeapon _buildRwep;

    public machineStatus _status;

    public GameObject _loadingObj;

    public TweenAlpha _svPanel;

    /// <summary>
    /// The same table is edited and passed whole to SetCustomProperties, so each send carries every
    /// key, not only the changed ones.
    /// </summary>
    private Hashtable _myProperties;     // カスタムプロパティ用

    /// <summary>
    /// Seconds since the last in-room refresh in Update; reset once it passes 0.3.
    /// </summary>
    private float _refreshTimer;

    public PhotonView _photonview;
    /// <summary>
    /// Count of room members whose nickname does not start with "#", recounted by Update every 0.3
    /// s and used by refreshRoomData as the divisor of the rating average.
    /// </summary>
    private int _joinRacePlayerNumber;

    /// <summary>
    /// Local ready toggle from readyGame; Update writes it into the "ready" property on its next
    /// 0.3 s tick, which is how other clients and the master's start check see it.
    /// </summary>
    private bool _myReady;

    public GameObject _passwordInputWindow;
    public UILabel _passwordValueLabel;
    /// <summary>
    /// The room picked from the list: inputPasswordDecided compares the typed text with
    /// _currentPassword and joins _currentTargetRoomName.
    /// </summary>
    public string _currentPassword;
    public string _currentTargetRoomName;

    /// <summary>
    /// Resets the shared flags left by a previous scene and loads the main machine's parts and
    /// color into the builders, so the first display is the main machine, matching
    /// _currentlyShowMain.
    /// </summary>
    void Awake()
    {
        commonVariables._currentPlace = 0;
        commonVariables._fleezeControl = 0;
        commonVariables._buildRefreshing = 0;
        commonVariables._cv_raceStatus = 0;

        _buildMachine._partsCode = playerParameter._partsCodeMain;
        _buildData._colorCode = playerParameter._colorMain;
        _buildLwep._partsCode = playerParameter._wepLCodeMain;
        _buildRwep._partsCode = playerParameter._wepRCodeMain;

        _currentlyShowMain = true;

        forcefeedbackManage.stopVibration();

        SoundManager.Instance.PlayBGM(-1);

        Cursor.visible = true;

        //供給を切る
        NetworkSync.EndSync();
    }

    /// <summary>
    /// Two paths: a client returning to this scene still inside a room, or a fresh arrival.
    /// Comparing the enum's name with "Joined" tests whether the client is inside a room.
    /// </summary>
    void Start()
    {
        if (PhotonNetwork.connectionStateDetailed.ToString() == "Joined")
        {
            Debug.Log("Already Joined");
            // Reuses the existing property table, setting "state" back to 0 and "rate" to the
            // current rating so the room sees the post-race values.
            _myProperties = PhotonNetwork.player.CustomProperties;
            _myProperties ["state"] = 0;
            _myProperties ["rate"] = playerParameter._currentRating;
            PhotonNetwork.player.SetCustomProperties(_myProperties);
            _createRoomLock = false;
            if (PhotonNetwork.isMasterClient)
            {
                // Reopens the room that Update closed when the race started, so it appears in the
                // lobby list again and can be joined.
                PhotonNetwork.room.IsOpen = true;
            }
            // Skips the lobby setup and goes straight to the in-room display.
            alreadyJoined();
        } else
        {
            Debug.Log(PhotonNetwork.connectionStateDetailed.ToString());

            //最初にリストを更新する。それ以後は想定
            _uiMachineNameTmp = "[MAIN] " + playerParameter._machineNameMain;
            _createRoomLock = false;
            // Storing the enumerator lets OnLeftRoom stop this loop later.
            StartCoroutine(_refreshRoomlistRoutine = refreshRoomlist());

            // Nine slots, one per possible race; 0 means no course chosen yet.
            commonVariables._courseNumbers = new int[9];

            commonVariables._isOnline = true;

            //オフラインモード解除
            PhotonNetwork.offlineMode = false;
            //手動でルームリストを出す。
            PhotonNetwork.autoJoinLobby = false;

            //ロビーに入る
            if (PhotonNetwork.connected)
            {
                // Already connected to the master server, so only the lobby is needed; otherwise
                // ConnectToRegion leads to OnConnectedToMaster, which joins the lobby.
                PhotonNetwork.JoinLobby();
            } else
            {
                // Region codes 0 to 3 map to jp, asia, us and eu; any other value falls back to
                // jp. The version argument joins a fixed prefix with config._gameVersion, and
                // Photon only matches clients that use the same version string.
                if (commonVariables._regionCode == 0)
                {
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.jp, "ba2" + config._gameVersion);
                } else if (commonVariables._regionCode == 1)
                {
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.asia, "ba2" + config._gameVersion);
                } else if (commonVariables._regionCode == 2)
                {
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.us, "ba2" + config._gameVersion);
                } else if (commonVariables._regionCode == 3)
                {
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, "ba2" + config._gameVersion);
                } else
                {
                    PhotonNetwork.ConnectToRegion(CloudRegionCode.jp, "ba2" + config._gameVersion);
                }
            }

            //自分の名前
            PhotonNetwork.player.NickName = "0" + playerParameter._networkName;


            // The first character of each nickname is a slot marker: "0" in the lobby, a number
            // after refreshPlayerID, or "#" for an observer; display code strips it with
            // Substring(1). Every key the lobby later casts from other players' properties is
            // published here.
            _myProperties = new Hashtable();
            _myProperties.Add("rate", playerParameter._currentRating);
            _myProperties.Add("ping", PhotonNetwork.GetPing());
            _myProperties.Add("ready", false);
            _myProperties.Add("state", 0);      //0:lobby 1:inroom
            _myProperties.Add("obs", false);
            // The eight pcm..crs entries are for the main and sub machine codes and colors;
            // readyGame fills them.
            _myProperties.Add("pcm", string.Empty);
            _myProperties.Add("wlm", string.Empty);
            _myProperties.Add("wrm", string.Empty);
            _myProperties.Add("crm", string.Empty);
            _myProperties.Add("pcs", string.Empty);
            _myProperties.Add("wls", string.Empty);
            _myProperties.Add("wrs", string.Empty);
            _myProperties.Add("crs", string.Empty);
            _myProperties.Add("syncTime", 0);

            PhotonNetwork.player.SetCustomProperties(_myProperties);
        }
        
        // Runs on both paths; the returning path does not reset commonVariables._courseNumbers, so
        // the room's courses keep showing.
        StartCoroutine(refreshCourseData());
    }


    /// <summary>
    /// Each region button stores its code and reloads the lobby through changeRegion; Start then
    /// reads the code when it connects.
    /// </summary>
    public void regionJp()
    {
        commonVariables._regionCode = 0;

        changeRegion();
    }
    public void regionAsia()
    {
        commonVariables._regionCode = 1;

        changeRegion();
    }
    public void regionUs()
    {
        commonVariables._regionCode = 2;

        changeRegion();
    }
    public void regionEu()
    {
        commonVariables._regionCode = 3;

        changeRegion();
    }

    //リージョンを変更する
    private void changeRegion()
    {
        //ルーム入室していたら退室する
        //ロビー接続中なら切断する
        PhotonNetwork.Disconnect();

        // Disconnecting first makes the reloaded lobby's Start take the ConnectToRegion branch
        // with the new code. The target scene name goes into commonVariables._loadSceneName before
        // the "loading" scene is loaded, the same pattern used by every scene change here.
        SoundManager.Instance.PlaySE(1);
        commonVariables._loadSceneName = "omLobby";
        SceneManager.LoadScene("loading");
    }

    //########################################################
    //
    //ルーム一覧表示　10秒ごとに取得する
    //
    private IEnumerator refreshRoomlist()
    {
        // Each pass rebuilds all bars, destroying and creating one object per frame, then waits
        // ten seconds. The loop ends once the client is in a room, and OnLeftRoom starts a new
        // one.
        while (true)
        {
            if (PhotonNetwork.inRoom)
            {
                Debug.Log("in room");
                break;
            }else
            {

            // The lobby's room list only contains rooms created with IsVisible true, so private
            // rooms never get a bar.
            RoomInfo[] _rList = PhotonNetwork.GetRoomList();

            for (int j = 0; j < _uiRoomListObj.Length; j++)
            {
                Destroy(_uiRoomListObj [j]);
                yield return null;
            }

            int _rn = _rList.Length;

            _uiRoomListObj = new GameObject[_rn];

            // Vertical offset of the next bar; only open rooms advance it by 54, so closed rooms
            // leave no gap. The first three open rooms sit at y = 100, 46 and -8.
            float _hight = 0;

            for (int i = 0; i < _rn; i++)
            {
                if (_rList [i] != null)
                {
                    Debug.Log("room " + i +"   open " + _rList [i].IsOpen );
                }
                if (_rList [i].IsOpen)
                {
                    _uiRoomListObj [i] = Instantiate(Resources.Load("UI/omBar"), Vector3.zero, Quaternion.identity, _uiRoomListParent) as GameObject;
                    // Bar width is the parent panel width minus 14 so it fits inside the panel.
                    _uiRoomListObj [i].GetComponent<UISprite>().width = Mathf.RoundToInt(_uiRoomListParent.GetComponent<UIPanel>().width - 14);
                    _uiRoomListObj [i].transform.localPosition = new Vector3(2, 100 - _hight, 0);
                    roomInfomation _roomInfo = _uiRoomListObj [i].GetComponent<roomInfomation>();
                    // These reads depend on the keys createRoom listed in
                    // CustomRoomPropertiesForLobby. _roomName_serverside keeps the server-assigned
                    // room name needed for joining, while "name" is only the display name.
                    _roomInfo._roomName.text = (string)_rList [i].CustomProperties ["name"];
                    _roomInfo._roomName_serverside = _rList [i].Name;
                    _roomInfo._roomPassword = (string)_rList [i].CustomProperties ["pass"];
                    // An empty "pass" means no password; any other value shows the lock icon.
                    if (_roomInfo._roomPassword != string.Empty)
                    {
                        _roomInfo._roomLock.SetActive(true);
                    } else
                    {
                        _roomInfo._roomLock.SetActive(false);
                    }
                    _roomInfo._lobbyMain = this;

                    // Builds a summary such as "[TEAM, GP 03, NORS, HND][ARTIST: 2/6]" for rule 1,
                    // round 3, rs false, hnd true and two players.
                    string _roomInfoString = "[";
                    //ルール
                    if ((int)_rList [i].CustomProperties ["rule"] == 0)
                    {
                        _roomInfoString += "SINGLE";
                    } else if ((int)_rList [i].CustomProperties ["rule"] == 1)
                    {
                        _roomInfoString += "TEAM";
                    }
                    //ラウンド数
                    int _round = (int)_rList [i].CustomProperties ["round"];
                    if (_round == 1)
                    {
                        _roomInfoString += ", ONE";
                    } else if (_round >= 2)
                    {
                        _roomInfoString += ", GP 0" + _round;
                    }
                    //リバースシフト有効
                    if (!(bool)_rList [i].CustomProperties ["rs"])
                    {
                        _roomInfoString += ", NORS";
                    }
                    //ハンデ有効
                    if ((bool)_rList [i].CustomProperties ["hnd"])
                    {
                        _roomInfoString += ", HND";
                    }
                    _roomInfoString += "]";

                    _roomInfoString += "[ARTIST: " + _rList [i].PlayerCount + "/6]";

                    _roomInfo._roomInfo.text = _roomInfoString;

                    _hight += 54;
                }
                yield return null;
            }
            }
            yield return new WaitForSeconds(10);

			// While the password window is open the list is not rebuilt, so the bar the user
			// picked stays in place under the dialog.
			while(_passwordInputWindow.GetActive())
			{
				yield return null;
			}

        }
    }

	/// <summary>
	/// A wrong entry only plays a sound and leaves the window open for another try. A match closes
	/// it and joins the stored room, after which Photon calls OnJoinedRoom or
	/// OnPhotonJoinRoomFailed.
	/// </summary>
	public void inputPasswordDecided()
	{
		if (_currentPassword == _passwordValueLabel.text)
		{
			_passwordInputWindow.SetActive(false);
			SoundManager.Instance.PlaySE(0);
			//参加する。
			PhotonNetwork.JoinRoom(_currentTargetRoomName);
		} else 
		{
			SoundManager.Instance.PlaySE(2);
		}
	}

	public void inputPasswordCancel()
	{
		_passwordInputWindow.SetActive(false);
		SoundManager.Instance.PlaySE(2);
	}



    //########################################################
    //
    //ルーム作成ボタン
    //
    public void createRoom()
    {

        // The lock is set first, so further clicks do nothing until one of the places listed at
        // the field clears it.
        if (!_createRoomLock)
        {
            _createRoomLock = true;

            if (_uiRoomCrName.value == string.Empty)
            {
                // Empty names get a random number such as "Room # 4821"; int Random.Range excludes
                // its upper bound, giving 0..99998.
                _uiRoomCrName.value = "Room # " + Random.Range(0, 99999);
            }
            //定数初期化
            commonVariables._cpuUsing = new string[6];
            // Slots 0 and 1 are kept empty for humans; slots 2..5 start as "020", read elsewhere
            // as type digit 0 (NORMAL) followed by the two level digits 20.
            commonVariables._cpuUsing [0] = string.Empty;
            commonVariables._cpuUsing [1] = string.Empty;
            commonVariables._cpuUsing [2] = "020";
            commonVariables._cpuUsing [3] = "020";
            commonVariables._cpuUsing [4] = "020";
            commonVariables._cpuUsing [5] = "020";

            //パスワード未設定の場合はパスワードを掛けない。
            string _pass = _uiRoomCrPass.value;
            if (_pass == string.Empty)
            {
				Debug.Log(_pass);
                _pass = string.Empty;
            }


            RoomOptions _setting = new RoomOptions();

            //プライベートルームはリストに表示しない
            if (_selectCrPrivate)
            {
                _setting.IsVisible = false;
            } else
            {
                _setting.IsVisible = true;
            }

            // Fills each unchosen slot up to the race count with a random course 1..6, since int
            // Random.Range excludes 7. With _selectCrRacecount 2, slots 0..2 are checked and slots
            // 3..8 are left as they are.
            for (int i = 0; i < _selectCrRacecount + 1; i++)
            {
                if (commonVariables._courseNumbers [i] == 0)
                {
                    commonVariables._courseNumbers [i] = Random.Range(1, 7);
                }
            }
            // "round" is the race count, 1..9; "rate" is fixed at 1000.
            _setting.CustomRoomProperties = new Hashtable() {
                {
                    "rule",
							_selectCrRacerule
                },
                {
                    "round",
							_selectCrRacecount + 1
                },
                {
                    "rate",
							1000
                },
                {
                    "rs",
							_selectCrRs
                },
                {
                    "hnd",
							_selectCrHnd
                },
                {
                    "pass",
							_pass
                },
                {
                    "name",
							_uiRoomCrName.value
                }
            };
            // Only keys listed here reach rooms in the lobby list, which is why refreshRoomlist
            // can read name, pass, rule, round, rs and hnd.
            _setting.CustomRoomPropertiesForLobby = new string[]{
							"rule",
							"rs",
							"hnd",
							"round",
							"name",
							"rate",
							"pass"
            };

            // Six matches the six player/CPU slots shown in the room.
            _setting.MaxPlayers = 6;

            commonVariables._useReverseshift = _selectCrRs;

            // An empty name lets the Photon server generate a unique room name; the user's chosen
            // name travels in the "name" property.
            PhotonNetwork.CreateRoom(string.Empty, _setting, TypedLobby.Default);

            //もとのターンに戻す
            _uiRoomlistTw.PlayForward();
        }


    }

    //レース設定クリックコントロール
    public void crRaceruleDown()
    {
        // Rule is kept in 0..1, and the label changes only when the value does.
        if (_selectCrRacerule > 0)
        {
            _selectCrRacerule--;
            _uiRoomCrRaceruleValue.text = "SINGLE";
        }
    }

    public void crRaceruleUp()
    {
        if (_selectCrRacerule < 1)
        {
            _selectCrRacerule++;
            _uiRoomCrRaceruleValue.text = "TEAM";
        }
    }

    /// <summary>
    /// Removes the last race: its course slot is cleared and the cursor is pulled back if it
    /// pointed past the new end. Going from GP 03 to GP 02 clears _courseNumbers[2] and moves a
    /// cursor at 2 back to 1.
    /// </summary>
    public void crRacecountDown()
    {
        if (_selectCrRacecount > 0)
        {
            _selectCrRacecount--;
            commonVariables._courseNumbers [_selectCrRacecount + 1] = 0;
            _csCurrentSelectPos = Mathf.Min(_csCurrentSelectPos, _selectCrRacecount);

            if (_selectCrRacecount == 0)
            {
                _uiRoomCrRacecountValue.text = "ONE RACE";

            } else
            {
                _uiRoomCrRacecountValue.text = "GP 0" + (_selectCrRacecount + 1);
            }

            csRefCurrentSelected();
        }
    }

    public void crRacecountUp()
    {
        // Capped at 8, that is nine races, the size of _courseNumbers; the newly added slot keeps
        // whatever value it holds.
        if (_selectCrRacecount < 8)
        {
            _selectCrRacecount++;
            _uiRoomCrRacecountValue.text = "GP 0" + (_selectCrRacecount + 1);

            csRefCurrentSelected();
        }
    }

    /// <summary>
    /// Each Down/Up pair sets its flag to false/true and updates the label only on a real change.
    /// </summary>
    public void crRsDown()
    {
        if (_selectCrRs)
        {
            _selectCrRs = false;
            _uiRoomCrRsValue.text = "DISABLE";
        }
    }

    public void crRsUp()
    {
        if (!_selectCrRs)
        {
            _selectCrRs = true;
            _uiRoomCrRsValue.text = "ENABLE";
        }
    }

    public void crHndDown()
    {
        if (_selectCrHnd)
        {
            _selectCrHnd = false;
            _uiRoomCrHndValue.text = "DISABLE";
        }
    }

    public void crHndUp()
    {
        if (!_selectCrHnd)
        {
            _selectCrHnd = true;
            _uiRoomCrHndValue.text = "ENABLE";
        }
    }
    /// <summary>
    /// Controls room visibility in createRoom; starts false, so rooms are listed by default.
    /// </summary>
    private bool _selectCrPrivate;
	public UILabel _uiRoomCrPrivateValue;
    public void crPrivateDown()
    {
        if (_selectCrPrivate)
        {
            _selectCrPrivate = false;
            _uiRoomCrPrivateValue.text = "DISABLE";

        }
    }
    
    public void crPrivateUp()
    {
        if (!_selectCrPrivate)
        {
            _selectCrPrivate = true;
            _uiRoomCrPrivateValue.text = "ENABLE";
        }
    }
    
    public override void OnCreatedRoom()
    {
        Debug.Log("#CREATED ROOM");
    }

    /// <summary>
    /// Unlocking and reversing the tween returns the user to the room list so another attempt is
    /// possible.
    /// </summary>
    private void OnPhotonCreateRoomFailed()
    {
        Debug.Log("#CREATED ROOM FAILED");
        _createRoomLock = false;
        _uiRoomlistTw.PlayReverse();
    }

    //リセット
    public void csReset()
    {
        // Clears all nine course slots and the cursor; createRoom later fills empty slots with
        // random courses.
        commonVariables._courseNumbers = new int[9];

        _csCurrentSelectPos = 0;
        csRefCurrentSelected();
    }

    /// <summary>
    /// Shows one name for a single race, otherwise numbered lines "01:" to "0N:" for each race.
    /// Column 0 of singleData._courseData is used as the course name, and a slot value of 0 prints
    /// "-----".
    /// </summary>
    private void csRefCurrentSelected()
    {
        if (_selectCrRacecount == 0)
        {
            if (commonVariables._courseNumbers [0] == 0)
            {
                _csSelectedCourses.text = "-----";
            } else
            {
                _csSelectedCourses.text = singleData._courseData [commonVariables._courseNumbers [0], 0];
            }
        } else
        {
            if (commonVariables._courseNumbers [0] == 0)
            {
                _csSelectedCourses.text = "01: " + "-----";
            } else
            {
                _csSelectedCourses.text = "01: " + singleData._courseData [commonVariables._courseNumbers [0], 0];
            }

            for (int i = 0; i < _selectCrRacecount; i++)
            {
                if (commonVariables._courseNumbers [i + 1] != 0)
                {
                    _csSelectedCourses.text += "\n0" + (i + 2) + ": " + singleData._courseData [commonVariables._courseNumbers [i + 1], 0];
                } else
                {
                    _csSelectedCourses.text += "\n0" + (i + 2) + ": " + "-----";
                }
            }

        }
    }

    /// <summary>
    /// Hover handlers preview course n: sprite names follow "c0n" and "c0n_visual", and column 2 of
    /// that course's data row is shown as the lap count.
    /// </summary>
    public void csOver01()
    {
        _csPic02.spriteName = "c01";
        _csPic01.spriteName = "c01_visual";
        _csName.text = singleData._courseData [1, 0];
        _csLaps.text = singleData._courseData [1, 2] + " LAPS";
    }

    public void csOver02()
    {
        _csPic02.spriteName = "c02";
        _csPic01.spriteName = "c02_visual";
        _csName.text = singleData._courseData [2, 0];
        _csLaps.text = singleData._courseData [2, 2] + " LAPS";
    }

    public void csOver03()
    {
        _csPic02.spriteName = "c03";
        _csPic01.spriteName = "c03_visual";
        _csName.text = singleData._courseData [3, 0];
        _csLaps.text = singleData._courseData [3, 2] + " LAPS";
    }

    public void csOver04()
    {
        _csPic02.spriteName = "c04";
        _csPic01.spriteName = "c04_visual";
        _csName.text = singleData._courseData [4, 0];
        _csLaps.text = singleData._courseData [4, 2] + " LAPS";
    }

    public void csOver05()
    {
        _csPic02.spriteName = "c05";
        _csPic01.spriteName = "c05_visual";
        _csName.text = singleData._courseData [5, 0];
        _csLaps.text = singleData._courseData [5, 2] + " LAPS";
    }

    public void csOver06()
    {
        _csPic02.spriteName = "c06";
        _csPic01.spriteName = "c06_visual";
        _csName.text = singleData._courseData [6, 0];
        _csLaps.text = singleData._courseData [6, 2] + " LAPS";
    }

    /// <summary>
    /// Each csSelect writes its course into the cursor slot and advances the cursor until the last
    /// race; further picks at the last race overwrite that slot. With three races, picks 2, 5, 1
    /// fill slots 0, 1 and 2.
    /// </summary>
    public void csSelect01()
    {
        commonVariables._courseNumbers [_csCurrentSelectPos] = 1;
        if (_csCurrentSelectPos < _selectCrRacecount)
        {
            _csCurrentSelectPos++;
        }
        csRefCurrentSelected();
    }

    public void csSelect02()
    {
        commonVariables._courseNumbers [_csCurrentSelectPos] = 2;
        if (_csCurrentSelectPos < _selectCrRacecount)
        {
            _csCurrentSelectPos++;
        }
        csRefCurrentSelected();
    }

    public void csSelect03()
    {
        commonVariables._courseNumbers [_csCurrentSelectPos] = 3;
        if (_csCurrentSelectPos < _selectCrRacecount)
        {
            _csCurrentSelectPos++;
        }
        csRefCurrentSelected();
    }

    public void csSelect04()
    {
        commonVariables._courseNumbers [_csCurrentSelectPos] = 4;
        if (_csCurrentSelectPos < _selectCrRacecount)
        {
            _csCurrentSelectPos++;
        }
        csRefCurrentSelected();
    }

    public void csSelect05()
    {
        commonVariables._courseNumbers [_csCurrentSelectPos] = 5;
        if (_csCurrentSelectPos < _selectCrRacecount)
        {
            _csCurrentSelectPos++;
        }
        csRefCurrentSelected();
    }

    public void csSelect06()
    {
        commonVariables._courseNumbers [_csCurrentSelectPos] = 6;
        if (_csCurrentSelectPos < _selectCrRacecount)
        {
            _csCurrentSelectPos++;
        }
        csRefCurrentSelected();
    }



    //#####################################################
    //
    ///
    /// Photonのコールバック群
    ///
    //#####################################################

    public override void OnConnectedToMaster()
    {
        // Needed because autoJoinLobby is switched off in Start, so the lobby must be joined
        // explicitly after every connect.
        Debug.Log("#Connected Master");
        //ロビーに入る
        PhotonNetwork.JoinLobby();
    }

    private void OnPhotonJoinRoomFailed()
    {
        Debug.Log("#JOIN ROOM FAILED");
    }


    //前後して以下のコールバックが呼ばれる
    //OnCreatedRoom
    //OnJoinedRoom
    //UpdateRoomData
    //OnPhotonPlayerConnected
    //UpdateOPPlayerProperty
    //最後に来るのはOnPhotonPlayerConnectedメソッドは２回呼ばれる
    public override void OnJoinedRoom()
    {
        // Disables the lobby-only buttons, shows the room panel, starts the room header loop and
        // joins the chat channel named after the room. The room list loop ends itself on its next
        // pass because inRoom is now true.
        Debug.Log("#JOINED ROOM");


        _uiCreateBtn.isEnabled = false;
        _uiMachineDesignBtn.isEnabled = false;
        _uiRegionBtn.isEnabled = false;



        _uiInRoomTw.PlayForward();
        _uiRoomlistTw.PlayForward();
        StartCoroutine(refreshRoomData());

        commonVariables._channelName = PhotonNetwork.room.Name;
        _chatSys.connectChat();
    }

    /// <summary>
    /// Same steps as OnJoinedRoom, used by Start's returning path for a client that is already
    /// inside a room.
    /// </summary>
    private void alreadyJoined()
    {
        _uiCreateBtn.isEnabled = false;
        _uiMachineDesignBtn.isEnabled = false;
        _uiRegionBtn.isEnabled = false;
        
        _uiInRoomTw.PlayForward();
        _uiRoomlistTw.PlayForward();
        StartCoroutine(refreshRoomData());
        
        commonVariables._channelName = PhotonNetwork.room.Name;
        _chatSys.connectChat();
    }

    //マスタークライアントが交代した
    public override void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        Debug.Log("#SWITCH MASTER");
        //ルーム内部のプレイヤーIDを再度割り当てる
        refreshPlayerID();      //一応

    }

    //誰かが部屋に入ってきた
    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        // Slot indices follow playerList, which the newcomer changes, so any open detail panel is
        // closed.
        Debug.Log("#JOINED ROOM NEW PLAYER");
        _uiInRoomPcd.SetActive(false);
        if (PhotonNetwork.isMasterClient)
        {
            //入室システムメッセージ
            _chatSys.sendSystemMessage("[00ddff]Syetem: " + newPlayer.NickName.Substring(1) + " JOINED[-]");

			// The master sends its CPU slots 2..5 and all nine course slots to the newcomer only;
			// the other members already hold them.
			_photonview.RPC("inRoomDetailSyncAll"
			               , newPlayer
			               , commonVariables._cpuUsing [2]
							, commonVariables._cpuUsing [3]
							, commonVariables._cpuUsing [4]
							, commonVariables._cpuUsing [5]
			                );
			//コースのデータを共有
			_photonview.RPC("inRoomCourseDataSync"
			                , newPlayer
			                , commonVariables._courseNumbers [0]
			                , commonVariables._courseNumbers [1]
			                , commonVariables._courseNumbers [2]
			                , commonVariables._courseNumbers [3]
			                , commonVariables._courseNumbers [4]
			                , commonVariables._courseNumbers [5]
			                , commonVariables._courseNumbers [6]
			                , commonVariables._courseNumbers [7]
			                , commonVariables._courseNumbers [8]
			                );
        }
        //ルーム内部のプレイヤーIDを再度割り当てる
        refreshPlayerID();
        // Both calls act only on the master; refreshCPUdata turns the CPU slot at index
        // playerList.Length - 1 into a human slot.
        refreshCPUdata();

    }

    //誰かが部屋から出て行った
    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        Debug.Log("#LEAVE ROOM PLAYER");
        if (PhotonNetwork.isMasterClient)
        {
            //退室システムメッセージ
            _chatSys.sendSystemMessage("[ff003b]System: " + otherPlayer.NickName.Substring(1) + " LEAVE[-]");

        }

        // Slots shift when someone leaves, so the open detail panel is closed and the remaining
        // players are renumbered.
        _uiInRoomPcd.SetActive(false);

        //ルーム内部のプレイヤーIDを再度割り当てる
        refreshPlayerID();
    }

    /// <summary>
    /// When the room grows to 3..6 members, slot Length - 1 now belongs to a human and its CPU is
    /// removed: the third member empties _cpuUsing[2], the sixth empties _cpuUsing[5]. The result
    /// is then sent to the other clients.
    /// </summary>
    private void refreshCPUdata()
    {
        if (PhotonNetwork.isMasterClient)
        {
            if (PhotonNetwork.playerList.Length == 3)
            {
                commonVariables._cpuUsing [2] = string.Empty;
            } else if (PhotonNetwork.playerList.Length == 4)
            {
                commonVariables._cpuUsing [3] = string.Empty;
            } else if (PhotonNetwork.playerList.Length == 5)
            {
                commonVariables._cpuUsing [4] = string.Empty;
            } else if (PhotonNetwork.playerList.Length == 6)
            {
                commonVariables._cpuUsing [5] = string.Empty;
            }


			_photonview.RPC("inRoomDetailSyncAll"
				, PhotonTargets.Others
				, commonVariables._cpuUsing [2]
				, commonVariables._cpuUsing [3]
				, commonVariables._cpuUsing [4]
				, commonVariables._cpuUsing [5]
			);
		}
	}

    /// <summary>
    /// Every 0.5 s while in a room, rebuilds the header from the room properties in the language
    /// chosen by config._language (0..4), mirrors "rs" into commonVariables._useReverseshift and
    /// recomputes the expected prize. The loop ends once the client is no longer in a room.
    /// </summary>
    private IEnumerator refreshRoomData()
    {
        while (true)
        {
            if (!PhotonNetwork.inRoom)
            {
                yield break;
            }

            Hashtable _hash = PhotonNetwork.room.CustomProperties;
            _uiInRoomName.text = (string)_hash ["name"];
            int _round = (int)_hash ["round"];
            if (config._language == 0)
            {
                if (_round == 1)
                {
                    _uiInRoomRaceInfo.text = "レース回数: ワンレース";
                } else if (_round >= 2)
                {
                    _uiInRoomRaceInfo.text = "レース回数: " + "グランプリ ( " + _round + " )";
                }
                
                if ((bool)_hash ["rs"])
                {
                    _uiInRoomRaceInfo.text += "\nリバースシフト: あり";
                    commonVariables._useReverseshift = true;
                } else
                {
                    _uiInRoomRaceInfo.text += "\nリバースシフト: なし";
                    commonVariables._useReverseshift = false;
                }
                
                if ((bool)_hash ["hnd"])
                {
                    _uiInRoomRaceInfo.text += "\nハンデ: あり";
                } else
                {
                    _uiInRoomRaceInfo.text += "\nハンデ: なし";
                }

            } else if (config._language == 1)
            {
                if (_round == 1)
                {
                    _uiInRoomRaceInfo.text = "No. of Races: Single Race";
                } else if (_round >= 2)
                {
                    _uiInRoomRaceInfo.text = "No. of Races: " + "Grand Prix ( " + _round + " )";
                }
                
                if ((bool)_hash ["rs"])
                {
                    _uiInRoomRaceInfo.text += "\nReverse Shift: Yes";
                    commonVariables._useReverseshift = true;
                } else
                {
                    _uiInRoomRaceInfo.text += "\nReverse Shift: No";
                    commonVariables._useReverseshift = false;
                }
                
                if ((bool)_hash ["hnd"])
                {
                    _uiInRoomRaceInfo.text += "\nHandicaps: Yes";
                } else
                {
                    _uiInRoomRaceInfo.text += "\nHandicaps: No";
                }

            }
            else if (config._language == 2)
            {
                if (_round == 1)
                {
                    _uiInRoomRaceInfo.text = "競賽回數: 單人比賽";
                }
                else if (_round >= 2)
                {
                    _uiInRoomRaceInfo.text = "競賽回數: " + "格蘭披治大賽 ( " + _round + " )";
                }
                
                if ((bool)_hash ["rs"])
                {
                    _uiInRoomRaceInfo.text += "\n轉置機甲: 有";
                    commonVariables._useReverseshift = true;
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\n轉置機甲: 無";
                    commonVariables._useReverseshift = false;
                }
                
                if ((bool)_hash ["hnd"])
                {
                    _uiInRoomRaceInfo.text += "\n障礙: 有";
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\n障礙: 無";
                }
                
            }else if (config._language == 3)
            {
                if (_round == 1)
                {
                    _uiInRoomRaceInfo.text = "比赛编号: 单人比赛";
                }
                else if (_round >= 2)
                {
                    _uiInRoomRaceInfo.text = "比赛编号: " + "格兰披治大赛 ( " + _round + " )";
                }
                
                if ((bool)_hash ["rs"])
                {
                    _uiInRoomRaceInfo.text += "\n变更队伍: 有";
                    commonVariables._useReverseshift = true;
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\n变更队伍: 无";
                    commonVariables._useReverseshift = false;
                }
                
                if ((bool)_hash ["hnd"])
                {
                    _uiInRoomRaceInfo.text += "\n障碍: 有";
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\n障碍: 无";
                }
                
            }else if (config._language == 4)
            {
                if (_round == 1)
                {
                    _uiInRoomRaceInfo.text = "레이스 회수 설정: 원 레이스";
                }
                else if (_round >= 2)
                {
                    _uiInRoomRaceInfo.text = "레이스 회수 설정: " + "그랑프리 ( " + _round + " )";
                }
                
                if ((bool)_hash ["rs"])
                {
                    _uiInRoomRaceInfo.text += "\n리버스 시프트: 있음";
                    commonVariables._useReverseshift = true;
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\n리버스 시프트: 없음";
                    commonVariables._useReverseshift = false;
                }
                
                if ((bool)_hash ["hnd"])
                {
                    _uiInRoomRaceInfo.text += "\n핸디캡: 있음";
                }
                else
                {
                    _uiInRoomRaceInfo.text += "\n핸디캡: 없음";
                }
                
            }

            // Joiners never used the race-count buttons, so this copies the room's count back;
            // shiftShowRoom uses it for _maxRaceCount.
            _selectCrRacecount = _round - 1;



            //###########################################
            //予想賞金

            //プレイヤー指標を集計
            int _avrRate = 0;
                
            // Sums "rate" over members whose nickname does not start with "#".
            foreach (PhotonPlayer _p in PhotonNetwork.playerList)
            {
                    //オブザーバーは除外
                    if (_p.NickName.Substring(0, 1) != "#")
                    {
                        _avrRate += (int)_p.CustomProperties ["rate"];
                    }
                }
                
                // The divisor is forced to at least 1 for a pass that runs before Update has
                // counted anyone.
                if (_joinRacePlayerNumber == 0)
                {
                    _joinRacePlayerNumber = 1;
                }
                
                _avrRate /= _joinRacePlayerNumber;
                
                //プレイヤー指標を集計
                int _avrAIrate = 0;

                // CPU strength is the mean level times 50.
                int _aiNum = 0;
                //CPUを集計
                foreach (string _c in commonVariables._cpuUsing)
                {
                    if (_c != string.Empty)
                    {
                        _avrAIrate += int.Parse(_c.Substring(1, 2));
                        _aiNum++;
                    }
                }
                
                if (_avrAIrate == 0)
                {
                    _avrAIrate = 1000;
                } else
                {
                    // For example, two CPUs at levels 20 and 30 give (20 + 30) * 50 / 2 = 1250;
                    // with no CPUs the value stays at the default 1000.
                    _avrAIrate = Mathf.RoundToInt(_avrAIrate * 50f / _aiNum);
                }
                
                // For grade 2, player average 1000, CPU value 1000, 3 rounds and no handicap, the
                // base is 2 * 2000 * 3 * 0.5 = 6000. This shows as 1st $18000, 2nd $15000 and 3rd
                // $12000; handicap rooms use 0.65 instead of 0.5.
                int _allAvr = _avrRate + _avrAIrate;

                //賞金設定
                if ((bool)_hash ["hnd"])
                {
                    commonVariables._basePrize = Mathf.RoundToInt(playerParameter._currentGrade * _allAvr * (int)_hash ["round"] * 0.65f);
                    commonVariables._usingHnd = true;
                } else
                {
                    commonVariables._basePrize = Mathf.RoundToInt(playerParameter._currentGrade * _allAvr * (int)_hash ["round"] * 0.5f);
                    commonVariables._usingHnd = false;
                }

            _uiInRoomPrize.text = "1st: $" + commonVariables._basePrize * 3
                              + " 2nd: $" + Mathf.RoundToInt(commonVariables._basePrize * 2.5f)
                              + " 3rd: $" + commonVariables._basePrize * 2;
            yield return new WaitForSeconds(0.5f);

        }
    }

    //プレイヤーのゲーム内IDを再発行する、全員に指示する
    public void refreshPlayerID()
    {
        //プレイヤー名の前に数字/ロビーにいる間は_0
        //ルーム内でIDを再設定
        //マスタープレイヤーがコマンドする
        if (PhotonNetwork.isMasterClient)
        {
            // Non-observers get prefixes 1, 2, 3 in playerList order and observers ("obs" true)
            // get "#". Each target client applies its own name through setPlayerName, so "0Red"
            // and "0Blue" become "1Red" and "2Blue".
            int _pNum = 1;

            for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
            {
                //オブザーバーは除外する処理、おそらくなし
                if (!(bool)PhotonNetwork.playerList [i].CustomProperties ["obs"])
                {
                    // string.Empty + _pNum turns the counter into text ahead of the name with its
                    // old prefix removed.
                    _photonview.RPC("setPlayerName", PhotonNetwork.playerList [i], string.Empty + _pNum + PhotonNetwork.playerList [i].NickName.Substring(1));
                    _pNum++;
                } else
                {
                    _photonview.RPC("setPlayerName", PhotonNetwork.playerList [i], "#" + PhotonNetwork.playerList [i].NickName.Substring(1));
                }
            }
        }
    }

    /// <summary>
    /// Every 2 s shows one course. When slot 1 is empty it shows slot 0; otherwise it cycles
    /// through the filled slots and wraps to slot 0 at the first empty slot. Courses {3, 5, 0, ...}
    /// show 01: course 3, then 02: course 5, then 01 again.
    /// </summary>
    private IEnumerator refreshCourseData()
    {

        int _courseCounter = 0;

        while (true)
        {
            
            if (commonVariables._courseNumbers [1] == 0)
            {
                _uiInRoomCourseInfo.text = singleData._courseData [commonVariables._courseNumbers [0], 0];
                _uiInRoomCoursePic.spriteName = "c0" + commonVariables._courseNumbers [0];
            }else{
                //2レース以上あるときはローテートさせて表示
                if (_courseCounter > 8)
                {
                    // A counter of 9 is past the last of the nine slots.
                    _courseCounter = 0;
                }else{
                    //次のレースへのローテーションが途切れていたら最初から表示
                    if (commonVariables._courseNumbers [_courseCounter] == 0)
                    {
                        _courseCounter = 0;
                    }
                }
                
                _uiInRoomCourseInfo.text = "0" + (_courseCounter + 1) + ": " + singleData._courseData [commonVariables._courseNumbers [_courseCounter], 0];
                _uiInRoomCoursePic.spriteName = "c0" + commonVariables._courseNumbers [_courseCounter];
                _courseCounter++;
            }

            yield return new WaitForSeconds(2);
        }
    }



    /// <summary>
    /// Toggles ready. Becoming ready locks machine loading, runs chkJkr and publishes both
    /// machines' codes; "ready" itself is sent later by Update. Un-readying only unlocks loading
    /// and leaves the published codes as they were.
    /// </summary>
    public void readyGame()
    {
        _myReady = !_myReady;

        if (_myReady)
        {
            //マシンを読み込んでいる間は変更不能にする
            _uiMachineLoadBtn.isEnabled = false;

            //ジャークラッシャー入っていないかをチェック 入っていたら代替パーツを使う
            chkJkr();

            //マシンセッティングをネットに同期
            //メインマシン
            _myProperties ["pcm"] = playerParameter._partsCodeMain;
            _myProperties ["wlm"] = playerParameter._wepLCodeMain;
            _myProperties ["wrm"] = playerParameter._wepRCodeMain;
            _myProperties ["crm"] = playerParameter._colorMain;
            //サブマシン
            _myProperties ["pcs"] = playerParameter._partsCodeSub;
            _myProperties ["wls"] = playerParameter._wepLCodeSub;
            _myProperties ["wrs"] = playerParameter._wepRCodeSub;
            _myProperties ["crs"] = playerParameter._colorSub;

            PhotonNetwork.player.SetCustomProperties(_myProperties);
        } else
        {
            _uiMachineLoadBtn.isEnabled = true;
        }
    }



    /// <summary>
    /// Walks each weapon code four characters at a time until the remainder is exactly "EDAL"; a
    /// step that starts with "E" and has "08" at characters 4 and 5 sets the flag. The code must
    /// consist of such steps ending in that terminator. If either main weapon is flagged, the main
    /// body and both weapons are replaced with row 0 entries of presets.presetN, and the sub
    /// machine is checked and replaced the same way on its own.
    /// </summary>
    private void chkJkr()
    {
        bool _jkrFlg = false;
        
        string _tmpCode = playerParameter._wepLCodeMain;
        int _parseCount = 0;
        
        while (true)
        {
            if (_tmpCode == "EDAL")
            {
                break;
            }else{
                
                if (_tmpCode.Substring(0, 1) == "E" && _tmpCode.Substring(4, 2) == "08")
                {
                    _jkrFlg = true;
                }
                _tmpCode = _tmpCode.Substring(4);
                _parseCount++;
            }
        }
        
        _tmpCode = playerParameter._wepRCodeMain;
        _parseCount = 0;
        
        while (true)
        {
            if (_tmpCode == "EDAL")
            {
                break;
            }else{
                
                if (_tmpCode.Substring(0, 1) == "E" && _tmpCode.Substring(4, 2) == "08")
                {
                    _jkrFlg = true;
                }
                _tmpCode = _tmpCode.Substring(4);
                _parseCount++;
            }
        }
        
        if (_jkrFlg)
        {
            playerParameter._partsCodeMain = presets.presetN [0, 4];
            playerParameter._wepLCodeMain = presets.presetN [0, 3];
            playerParameter._wepRCodeMain = presets.presetN [0, 3];
        }
        
        Debug.Log("jkrChkMain: " + _jkrFlg);
        
        
        
        _jkrFlg = false;
        
        _tmpCode = playerParameter._wepLCodeSub;
        _parseCount = 0;
        
        while (true)
        {
            if (_tmpCode == "EDAL")
            {
                break;
            }else{
                
                if (_tmpCode.Substring(0, 1) == "E" && _tmpCode.Substring(4, 2) == "08")
                {
                    _jkrFlg = true;
                }
                _tmpCode = _tmpCode.Substring(4);
                _parseCount++;
            }
        }
        
        _tmpCode = playerParameter._wepRCodeSub;
        _parseCount = 0;
        
        while (true)
        {
            if (_tmpCode == "EDAL")
            {
                break;
            }else{
                
                if (_tmpCode.Substring(0, 1) == "E" && _tmpCode.Substring(4, 2) == "08")
                {
                    _jkrFlg = true;
                }
                _tmpCode = _tmpCode.Substring(4);
                _parseCount++;
            }
        }
        
        if (_jkrFlg)
        {
            playerParameter._partsCodeSub = presets.presetN [0, 4];
            playerParameter._wepLCodeSub = presets.presetN [0, 3];
            playerParameter._wepRCodeSub = presets.presetN [0, 3];
        }
        
        Debug.Log("jkrChkSub: " + _jkrFlg);
    }





    /// <summary>
    /// Slot 1 maps to playerList[0] and has no CPU fallback; slot 2 does nothing without a second
    /// member, and slots 3..6 show the CPU panel when no human occupies them.
    /// </summary>
    public void player01()
    {
        playerDetailSet(0);
    }

    public void player02()
    {
        if (PhotonNetwork.playerList.Length >= 2)
        {
            playerDetailSet(1);
        }
    }

    public void player03()
    {
        if (PhotonNetwork.playerList.Length >= 3)
        {
            playerDetailSet(2);
        } else
        {
            cpuDetailSet(2);
        }
    }

    public void player04()
    {
        if (PhotonNetwork.playerList.Length >= 4)
        {
            playerDetailSet(3);
        } else
        {
            cpuDetailSet(3);
        }
    }

    public void player05()
    {
        if (PhotonNetwork.playerList.Length >= 5)
        {
            playerDetailSet(4);
        } else
        {
            cpuDetailSet(4);
        }
    }

    public void player06()
    {
        if (PhotonNetwork.playerList.Length >= 6)
        {
            playerDetailSet(5);
        } else
        {
            cpuDetailSet(5);
        }
    }
    
    
    /// <summary>
    /// Opens the panel only for other players, so clicking one's own slot does nothing; "ping" is
    /// the value that player last published from Update.
    /// </summary>
    public void playerDetailSet(int num)
    {
        //自分以外だったら、
        if (PhotonNetwork.playerList [num] != PhotonNetwork.player)
        {
            _uiInRoomPcd.SetActive(true);
            _uiInRoomPcdPlayer.SetActive(true);
            _uiInRoomPcdCPU.SetActive(false);
            
            _uiInRoomPcdPlayerKickBtn.SetActive(PhotonNetwork.isMasterClient);
            
            PhotonPlayer _tmp = PhotonNetwork.playerList [num];
            Hashtable _h = _tmp.CustomProperties;
            
            _uiInRoomPcdPlayerInfo.text = "NAME: " + _tmp.NickName.Substring(1) + "\nPING: " + (int)_h ["ping"];
            
            _pcdCurrentShowNumber = num;
        }
    }
    
    /// <summary>
    /// CPU code layout: digit 0 is the type (0 NORMAL, 1 SPEED, 2 BATTLE, 3 TECHNICAL) and digits
    /// 1-2 are the level, so "234" is BATTLE level 34. After rndCpuSelect, two more digits follow.
    /// </summary>
    public void cpuDetailSet(int num)
    {
        _uiInRoomPcd.SetActive(true);
        _uiInRoomPcdPlayer.SetActive(false);
        _uiInRoomPcdCPU.SetActive(true);
        
        
        //CPU操作ボタンは管理者のみ
        _uiInRoomPcdCpuBtns.SetActive(PhotonNetwork.isMasterClient);
        
        
        if (commonVariables._cpuUsing [num] == string.Empty)
        {
            _uiInRoomPcdCpuInfo.text = "NO CPU JOIN";
        } else
        {
            int _type = int.Parse(commonVariables._cpuUsing [num].Substring(0, 1));
            int _lv = int.Parse(commonVariables._cpuUsing [num].Substring(1, 2));
            
            string _tmp = "NORMAL";
            if (_type == 1)
            {
                _tmp = "SPEED";
            } else if (_type == 2)
            {
                _tmp = "BATTLE";
            } else if (_type == 3)
            {
                _tmp = "TECHNICAL";
            }
            
            
            _uiInRoomPcdCpuInfo.text = "CPU TYPE: " + _tmp + "\nLEVEL: " + _lv;
        }
        
        _pcdCurrentShowNumber = num;
        
        
        // Sends slots 2..5 to the others, so level and type edits, which all call back into this
        // method, reach every client.
        _photonview.RPC(	"inRoomDetailSyncAll"
		                , PhotonTargets.Others
			            , commonVariables._cpuUsing [2]
		                , commonVariables._cpuUsing [3]
		                , commonVariables._cpuUsing [4]
		                , commonVariables._cpuUsing [5]
		                );
    }

    public void playerKick()
    {
        // Asks Photon to remove the member in the shown slot; Photon accepts this only from the
        // master client, the only one shown the kick button.
        PhotonNetwork.CloseConnection(PhotonNetwork.playerList [_pcdCurrentShowNumber]);
    }

    /// <summary>
    /// An empty slot gets the default "020"; otherwise the level rises by 2 up to 50. Levels stay
    /// between 10 and 50 in steps of 2, so they always take exactly two digits and "048" becomes
    /// "050".
    /// </summary>
    public void cpuLvUp()
    {
        if (commonVariables._cpuUsing [_pcdCurrentShowNumber] == string.Empty)
        {
            commonVariables._cpuUsing [_pcdCurrentShowNumber] = "020";
            _uiInRoomPcdCpuInfo.text = "CPU TYPE: NORMAL\nLEVEL: 20";
        } else
        {
            int _lv = int.Parse(commonVariables._cpuUsing [_pcdCurrentShowNumber].Substring(1, 2));
            
            if (_lv < 50)
            {
                _lv += 2;
                commonVariables._cpuUsing [_pcdCurrentShowNumber] = commonVariables._cpuUsing [_pcdCurrentShowNumber].Substring(0, 1) + _lv;
                cpuDetailSet(_pcdCurrentShowNumber);
            }
        }
    }

    /// <summary>
    /// Mirror of cpuLvUp: lowers the level by 2 while it is above 10, so "312" becomes "310" and
    /// stops there.
    /// </summary>
    public void cpuLvDown()
    {
        if (commonVariables._cpuUsing [_pcdCurrentShowNumber] == string.Empty)
        {
            commonVariables._cpuUsing [_pcdCurrentShowNumber] = "020";
            _uiInRoomPcdCpuInfo.text = "CPU TYPE: NORMAL\nLEVEL: 20";
        } else
        {
            int _lv = int.Parse(commonVariables._cpuUsing [_pcdCurrentShowNumber].Substring(1, 2));
            
            if (_lv > 10)
            {
                _lv -= 2;
                commonVariables._cpuUsing [_pcdCurrentShowNumber] = commonVariables._cpuUsing [_pcdCurrentShowNumber].Substring(0, 1) + _lv;
                cpuDetailSet(_pcdCurrentShowNumber);
            }
        }
    }

    /// <summary>
    /// Cycles the type digit 0, 1, 2, 3, 0 and keeps the level digits, so "320" becomes "020".
    /// </summary>
    public void cpuTypeChange()
    {
        if (commonVariables._cpuUsing [_pcdCurrentShowNumber] == string.Empty)
        {
            commonVariables._cpuUsing [_pcdCurrentShowNumber] = "020";
            _uiInRoomPcdCpuInfo.text = "CPU TYPE: NORMAL\nLEVEL: 20";
        } else
        {
            int _type = int.Parse(commonVariables._cpuUsing [_pcdCurrentShowNumber].Substring(0, 1));
            
            if (_type < 3)
            {
                _type++;
            } else
            {
                _type = 0;
            }
            
            commonVariables._cpuUsing [_pcdCurrentShowNumber] = _type + commonVariables._cpuUsing [_pcdCurrentShowNumber].Substring(1, 2);
            
            cpuDetailSet(_pcdCurrentShowNumber);
        }
    }

    /// <summary>
    /// Changes only the local array and label; the master shares the change when the panel closes
    /// in playerDetailClose.
    /// </summary>
    public void cpuDelete()
    {
        commonVariables._cpuUsing [_pcdCurrentShowNumber] = string.Empty;
        
        _uiInRoomPcdCpuInfo.text = "NO CPU JOIN";
    }
    
    /// <summary>
    /// The master sends only the shown slot to the others with inRoomDetailUpdate.
    /// </summary>
    public void playerDetailClose()
    {
        if (PhotonNetwork.isMasterClient)
        {
            _photonview.RPC(	"inRoomDetailUpdate"
			                , PhotonTargets.Others
				          	, _pcdCurrentShowNumber
					        , commonVariables._cpuUsing [_pcdCurrentShowNumber]
					        );
        }

        _uiInRoomPcd.SetActive(false);
    }


    /// <summary>
    /// Restores the default CPU slots and clears the course choices before leaving, so the next
    /// created room starts fresh; OnLeftRoom finishes the UI reset.
    /// </summary>
    public void leaveRoom()
    {
        commonVariables._cpuUsing = new string[6];
        commonVariables._cpuUsing [0] = string.Empty;
        commonVariables._cpuUsing [1] = string.Empty;
        commonVariables._cpuUsing [2] = "020";
        commonVariables._cpuUsing [3] = "020";
        commonVariables._cpuUsing [4] = "020";
        commonVariables._cpuUsing [5] = "020";
        
        csReset();
        
        PhotonNetwork.LeaveRoom();
        _createRoomLock = false;
        _uiInRoomTw.PlayReverse();
        _uiRoomlistTw.PlayReverse();
        
        _uiInRoomPcd.SetActive(false);
    }


    /// <summary>
    /// Buttons come back only when no connection error is pending; during reconnection,
    /// reconnectProcess re-enables them instead. The room list loop is restarted after stopping any
    /// earlier one.
    /// </summary>
    public override void OnLeftRoom()
    {
        _createRoomLock = false;
        _myReady = false;
        _uiInRoomTw.PlayReverse();
        _uiRoomlistTw.PlayReverse();

        _uiInRoomPcd.SetActive(false);


        //マシン選択できるようにする
        if (commonVariables._errNumber == 0)
        {
            _uiMachineLoadBtn.isEnabled = true;
            _uiCreateBtn.isEnabled = true;
            _uiMachineDesignBtn.isEnabled = true;
            _uiRegionBtn.isEnabled = true;
        }

        _chatSys.disconnectChat();

        if (_refreshRoomlistRoutine != null)
        {
            StopCoroutine(_refreshRoomlistRoutine);
        }
        StartCoroutine(_refreshRoomlistRoutine = refreshRoomlist());
    }



    /// <summary>
    /// Disconnects before leaving, so the next lobby visit connects through Start's fresh path.
    /// </summary>
    public void goMachineDesign()
    {
        PhotonNetwork.Disconnect();

        commonVariables._loadSceneName = "machineBuilder";
        SceneManager.LoadScene("loading");
    }

    public void gotoMainmenu()
    {
        PhotonNetwork.Disconnect();

        commonVariables._loadSceneName = "mainMenu";
        SceneManager.LoadScene("loading");
    }


    //ネットワークトラブルが発生した場合の処理

    private void OnFailedToConnectToPhoton()
    {
        Debug.Log("OnFailedToConnectToPhoton");
        connectionFailProcess();
    }

    private void OnConnectionFail()
    {
        Debug.Log("OnConnectionFail");
        connectionFailProcess();
    }
    
    /// <summary>
    /// The first failure, while _errNumber is 0, records error 1, resets the CPU and course slots
    /// and disables the lobby buttons; Update then starts reconnectProcess. A failure while an
    /// error is already set only raises _reconnectFailed, making the running reconnectProcess quit
    /// and be restarted.
    /// </summary>
    private void connectionFailProcess()
    {
        if (commonVariables._errNumber == 0)
        {
            commonVariables._errNumber = 1;

            //定数初期化
            commonVariables._cpuUsing = new string[6];
            commonVariables._cpuUsing [0] = string.Empty;
            commonVariables._cpuUsing [1] = string.Empty;
            commonVariables._cpuUsing [2] = "020";
            commonVariables._cpuUsing [3] = "020";
            commonVariables._cpuUsing [4] = "020";
            commonVariables._cpuUsing [5] = "020";

            commonVariables._courseNumbers = new int[9];

            _createRoomLock = false;
            _uiInRoomTw.PlayReverse();
            _uiRoomlistTw.PlayReverse();

            _uiInRoomPcd.SetActive(false);

            //再接続が終わるまで操作できないようにする
            _uiMachineLoadBtn.isEnabled = false;
            _uiCreateBtn.isEnabled = false;
            _uiMachineDesignBtn.isEnabled = false;
            _uiRegionBtn.isEnabled = false;

        } else
        {
            //再接続中の失敗は再接続をやり直させる
            _reconnectFailed = true;
        }
    }






    //ランダムでCPUを選択する
    private void rndCpuSelect()
    {
		// Only CPU slots 2..5 are handled. The type digit picks preset table N, S, B or T, and a
		// random row index is appended as two digits, so "120" with row 7 becomes "12007". Only
		// the first three characters are kept, so an index from an earlier run is replaced.
		for (int i = 2; i < 6; i++)
		{
			if (commonVariables._cpuUsing [i] != string.Empty)
			{
				int _type = int.Parse(commonVariables._cpuUsing [i].Substring(0, 1));
				string[,] _preset = presets.presetN;

				if (_type == 1)
				{
					_preset = presets.presetS;
				}
				else if (_type == 2)
				{
					_preset = presets.presetB;
				}
				else if (_type == 3)
				{
                    _preset = presets.presetT;
				}

				int _rnd = Random.Range(0, _preset.GetLength(0));


				commonVariables._cpuUsing [i] = commonVariables._cpuUsing [i].Substring(0, 3) + _rnd.ToString("d2");
			}
		}
	}
	//CPU設定を一人に送る
	[PunRPC]
	public void inRoomDetailUpdate(int _num, string _value, PhotonMessageInfo info)
	{
		// Writes one CPU slot, as sent by the master from playerDetailClose.
		commonVariables._cpuUsing [_num] = _value;
	}
	//CPU設定をルーム内に送る
	[PunRPC]
	public void inRoomDetailSyncAll(string _v3, string _v4, string _v5, string _v6)
	{
		// Overwrites CPU slots 2..5 with the sender's values; slots 0 and 1 are left alone.
		commonVariables._cpuUsing [2] = _v3;
		commonVariables._cpuUsing [3] = _v4;
		commonVariables._cpuUsing [4] = _v5;
		commonVariables._cpuUsing [5] = _v6;
	}


	//レースモードに移る
	[PunRPC]
	public void shiftShowRoom(int num)
	{
		// Runs on every client when the master starts the race. It resets race progress and the
		// per-participant arrays sized for six, stores the racer count from the master, starts
		// NetworkSync and loads the showroom through the loading scene.
		commonVariables._raceMode = 1;

		commonVariables._currentRacingPlayerNumbers = num;
		
		commonVariables._playerGpPoints = new int[6];
		commonVariables._raceCurrentProgress = 0;
		commonVariables._gpPlayerRanks = new int[3];
		commonVariables._otherPlayers = new GameObject[6];
		
		commonVariables._onlinePlayerBuildingData = new string[6, 5];
		
		// _selectCrRacecount holds the race count minus one, set by refreshRoomData on joiners or
		// by the creator's buttons.
		commonVariables._maxRaceCount = _selectCrRacecount + 1;
                
        commonVariables._loadSceneName = "showroom";
        
        //供給開始
        NetworkSync.StartSync();
        
        SceneManager.LoadScene ("loading");
	}

	//プレイヤー名
	[PunRPC]
	public void setPlayerName(string _name)
	{
		// PhotonNetwork.playerName sets the local player's nickname, which Photon shares with the
		// room.
		PhotonNetwork.playerName = _name;
	}

	//コースのデータを共有
	[PunRPC]
	public void inRoomCourseDataSync(int _c1, int _c2, int _c3, int _c4, int _c5, int _c6, int _c7, int _c8, int _c9)
	{
		// Copies all nine course slots from the master, replacing any local choices.
		commonVariables._courseNumbers [0] = _c1;
		commonVariables._courseNumbers [1] = _c2;
		commonVariables._courseNumbers [2] = _c3;
		commonVariables._courseNumbers [3] = _c4;
		commonVariables._courseNumbers [4] = _c5;
		commonVariables._courseNumbers [5] = _c6;
		commonVariables._courseNumbers [6] = _c7;
		commonVariables._courseNumbers [7] = _c8;
		commonVariables._courseNumbers [8] = _c9;
	}

    //#####################################################
    //
    //アップデート
    //
    //#####################################################

    void Update()
    {

        // Keeps one changeMachineMainSub coroutine alive; it clears the flag when it ends, so the
        // next frame starts another, giving a swap about every 12 s.
        if (!_runningMachineChange)
        {
            _runningMachineChange = true;
            StartCoroutine(changeMachineMainSub());
        }

        _uiMachineName.text = _uiMachineNameTmp;
        // Displayed weight is the body weight from machineStatus plus both weapon weights from
        // playerParameter.
        _uiMachineWeight.text = "WEIGHT " + (_status._currentWeight + playerParameter._wWeightL + playerParameter._wWeightR).ToString();

        //読み込み中のマーク
        if (commonVariables._fleezeControl > 0 && _svPanel.value >= 1)
        {
            // The loading marker appears only while fleezeControl is above 0 and _svPanel is fully
            // opaque.
            _loadingObj.SetActive(true);
        } else
        {
            _loadingObj.SetActive(false);
        }


        //ハンデ計算
        float _hndPercent = (1000 - playerParameter._currentRating) / 100f;
        // Handicap percent is (1000 - rating) / 100, so rating 850 gives 1.5 and rating 1200 gives
        // -2.0; it is shared through commonVariables._currentHndPer and shown with one decimal.
        commonVariables._currentHndPer = _hndPercent;



        //ロビー情報表示
        //未接続状態でもロビー情報を表示
        
        //ロビーにいるとき
        if (PhotonNetwork.connectionStateDetailed.ToString() != "Joined")
        {
            // Outside a room the text also gives the lobby population in the chosen language; only
            // the English text switches between "artist" and "artists" by the count.
            if (config._language == 0)
            {
                _uiMachineInfo.text = "Artist Name: " + playerParameter._networkName + "\nCapital: " + playerParameter._currentMoney + "\nハンデキャップ: " + _hndPercent.ToString("f1") + " %\n\n" + "このロビーには現在 " + PhotonNetwork.countOfPlayers + " 人のアーティストがいます。\nREGIONから他の地域のサーバーへと接続が可能です。";

            } else if (config._language == 1)
            {
				if(PhotonNetwork.countOfPlayers > 1)
				{
					_uiMachineInfo.text = "Artist Name: " + playerParameter._networkName
					+ "\nCapital: " + playerParameter._currentMoney
					+ "\nHandicap: " + _hndPercent.ToString("f1") + " %"
						+ "\n\nThere are currently " + PhotonNetwork.countOfPlayers + " artists in this lobby." 
					+ "\nYou can connect to other servers through REGION.";

				} else {
					_uiMachineInfo.text = "Artist Name: " + playerParameter._networkName
						+ "\nCapital: " + playerParameter._currentMoney
						+ "\nHandicap: " + _hndPercent.ToString("f1") + " %"
						+ "\n\nThere are currently " + PhotonNetwork.countOfPlayers + " artist in this lobby." 
						+ "\nYou can connect to other servers through REGION.";

				}
            }
            else if (config._language == 2)
            {
                _uiMachineInfo.text = "玩家名稱: " + playerParameter._networkName + "\n資金: " + playerParameter._currentMoney + "\n障礙: " + _hndPercent.ToString("f1") + " %\n\n" + "大廳中目前有 " + PhotonNetwork.countOfPlayers + " 名玩家。\n你可以通過「REGION」連接至其他伺服器。";
                
            }
            else if (config._language == 3)
            {
                _uiMachineInfo.text = "玩家名称: " + playerParameter._networkName + "\n资金: " + playerParameter._currentMoney + "\n障碍: " + _hndPercent.ToString("f1") + " %\n\n" + "当前大厅里有 " + PhotonNetwork.countOfPlayers + " 个玩家。\n你可以通过「REGION」连接到其他服务器。";
                
            }
            else if (config._language == 4)
            {
                _uiMachineInfo.text = "플레이어이름: " + playerParameter._networkName + "\n상금: " + playerParameter._currentMoney + "\n핸디캡: " + _hndPercent.ToString("f1") + " %\n\n" + "이 로비에는 현재 " + PhotonNetwork.countOfPlayers + " 명의 플레이어가 있습니다. \nREGION(지역선택) 메뉴에서 다른 서버에 접속할 수 있습니다.";
                
            }
        //ルーム内にいるとき
        } else
        {
            // Inside a room only name, money and handicap are shown.
            if (config._language == 0)
            {
                _uiMachineInfo.text = "Artist Name: " + playerParameter._networkName + "\nCapital: " + playerParameter._currentMoney + "\nハンデキャップ: " + _hndPercent.ToString("f1") + " %";

            } else if (config._language == 1)
            {
                _uiMachineInfo.text = "Artist Name: " + playerParameter._networkName + "\nCapital: " + playerParameter._currentMoney + "\nHandicap: " + _hndPercent.ToString("f1") + " %";

            } else if (config._language == 2)
            {
                _uiMachineInfo.text = "玩家名稱: " + playerParameter._networkName + "\n資金: " + playerParameter._currentMoney + "\n障礙: " + _hndPercent.ToString("f1") + " %";

            } else if (config._language == 3)
            {
                _uiMachineInfo.text = "玩家名称: " + playerParameter._networkName + "\n资金: " + playerParameter._currentMoney + "\n障碍: " + _hndPercent.ToString("f1") + " %";

            } else if (config._language == 4)
            {
                _uiMachineInfo.text = "플레이어이름: " + playerParameter._networkName + "\n상금: " + playerParameter._currentMoney + "\n핸디캡: " + _hndPercent.ToString("f1") + " %";

            }

        }

        //マシン切り替えモニター
        if (_currentlyShowMain)
        {
            _uiMachineNameTmp = "[MAIN] " + playerParameter._machineNameMain;
        } else
        {
            _uiMachineNameTmp = "[SUB] " + playerParameter._machineNameSub;
        }




        //ルーム情報表示
        if (PhotonNetwork.connectionStateDetailed.ToString() == "Joined")
        {
            // Room display, property publishing and the start check run at most every 0.3 s
            // instead of every frame.
            _refreshTimer += Time.deltaTime;

            if (_refreshTimer > 0.3f)
            {
                _refreshTimer = 0;

                // The first that many playerList entries fill the human slots, and the remaining
                // slots show CPU data.
                _joinRacePlayerNumber = 0;
                foreach (PhotonPlayer _p in PhotonNetwork.playerList)
                {
                    //オブザーバーは除外
                    if (_p.NickName.Substring(0, 1) != "#")
                    {
                        _joinRacePlayerNumber++;
                    }
                }


                //プレイヤー情報反映
                for (int i = 0; i < 6; i++)
                {
                    if (i < _joinRacePlayerNumber)
                    {
                        Hashtable _tmp = PhotonNetwork.playerList [i].CustomProperties;

                        _uiInRoomPlayersName [i].text = PhotonNetwork.playerList [i].NickName.Substring(1) + "\n";

                        if (PhotonNetwork.playerList [i].IsMasterClient)
                        {
                            _uiInRoomPlayersName [i].text += "[MASTER]";
                        }
                        if ((bool)_tmp ["ready"])
                        {
                            _uiInRoomPlayersName [i].text += "[READY]";
                        }
                        _uiInRoomPlayersInfo [i].text = "PING: " + (int)_tmp ["ping"] + "ms";



                    } else
                    {
                        //CPUはゲーム開始時に一括代入するので、ここでは処理しない

                        //CPU以外
                        if (commonVariables._cpuUsing [i] == string.Empty)
                        {
                            // An empty CPU code in a non-human slot means the slot stays free.
                            _uiInRoomPlayersName [i].text = "[cccccc]NO PLAYER[-]";
                            _uiInRoomPlayersInfo [i].text = string.Empty;

                        } else
                        {
                            _uiInRoomPlayersName [i].text = "AI ARTIST";

                            int _type = int.Parse(commonVariables._cpuUsing [i].Substring(0, 1));
                            int _lv = int.Parse(commonVariables._cpuUsing [i].Substring(1, 2));

                            string _tmp = "NORMAL";
                            if (_type == 1)
                            {
                                _tmp = "SPEED";
                            } else if (_type == 2)
                            {
                                _tmp = "BATTLE";
                            } else if (_type == 3)
                            {
                                _tmp = "TECHNICAL";
                            }


                            _uiInRoomPlayersInfo [i].text = "CPU TYPE: " + _tmp + "\nLEVEL: " + _lv;
                        }

                    }
                }



                //定期的にチェックされているプロパティを送る
                _myProperties ["ping"] = PhotonNetwork.GetPing();
                // Only ping and ready change here; resending the whole table keeps the other keys
                // as they were.
                _myProperties ["ready"] = _myReady;
                PhotonNetwork.player.SetCustomProperties(_myProperties);


                //ルームプロパティ
                Hashtable _roomProperties = PhotonNetwork.room.CustomProperties;
                //リバースシフトの可否
                if ((bool)_roomProperties ["rs"])
                {
                    commonVariables._useReverseshift = true;
                } else
                {
                    commonVariables._useReverseshift = false;
                }


                //マスタークライアントは全員の準備完了とプレイヤー数を確認する。
                if (PhotonNetwork.isMasterClient)
                {
                    // The master starts the race only when every member, observers included, has
                    // "ready" true and there are at least two members.
                    bool _readyCheckAll = true;

                    //Readyチェック
                    foreach (PhotonPlayer _p in PhotonNetwork.playerList)
                    {

                        if (!(bool)_p.CustomProperties ["ready"])
                        {
                            _readyCheckAll = false;
                        }
                        if (PhotonNetwork.playerList.Length <= 1)
                        {
                            _readyCheckAll = false;
                        }

                    }

                    if (_readyCheckAll)
                    {
                        // Closing the room hides it from the lobby list, since refreshRoomlist
                        // shows only open rooms, and stops further joins; Start reopens it when
                        // the players return.
                        PhotonNetwork.room.IsOpen = false;

                        int _pNum = 0;

                        //再度プレイヤー数カウント、オブザーバーを抜かす
                        foreach (PhotonPlayer _p in PhotonNetwork.playerList)
                        {
                            if (_p.NickName.Substring(0, 1) != "#")
                            {
                                _pNum++;
                            }
                        }

                        // Racer count is the non-observers plus each non-empty CPU code; two
                        // humans with CPU slots 2..5 all set give 6. This value reaches
                        // shiftShowRoom on every client.
                        int _cNum = 0;

                        foreach (string _tmp in commonVariables._cpuUsing)
                        {
                            if (_tmp != string.Empty)
                            {
                                _cNum++;
                            }
                        }

                        _pNum += _cNum;


                        //CPUを設定する
                        rndCpuSelect();
                        // The randomized CPU codes are sent first, so the final codes go out ahead
                        // of the scene switch.
                        _photonview.RPC("inRoomDetailSyncAll"
                            , PhotonTargets.Others
                            , commonVariables._cpuUsing [2]
                            , commonVariables._cpuUsing [3]
                            , commonVariables._cpuUsing [4]
                            , commonVariables._cpuUsing [5]
                        );

						//シーン遷移する
						_photonview.RPC("shiftShowRoom", PhotonTargets.All, _pNum);
                    }
                }
            }
        }

        // Starts one reconnectProcess per error; the coroutine clears _reconnectOnce when it
        // succeeds or gives up after a further failure.
        if (commonVariables._errNumber > 0 && !_reconnectOnce)
        {
            StartCoroutine(reconnectProcess(commonVariables._errNumber));
            _reconnectOnce = true;
        }


        //デバッグ表示
        if (config._usingDebug)
        {
            // With config._usingDebug set, keypad Enter toggles a panel showing the connection
            // state and user id.
            if (Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                _debugView.SetActive(!_debugView.activeInHierarchy);
            }

            _debugLabel.text = PhotonNetwork.connectionStateDetailed + "\n" + PhotonNetwork.player.UserId;
        }

    }




    #region Switchマシン切り替えと供給の処理


    //一定時間ごとにメイン/サブの機体表示を切り替える
    private IEnumerator changeMachineMainSub()
    {
        // After 12 s the display swaps only if no build is freezing and no loading screen is
        // shown; otherwise this cycle is skipped and the next one tries again.
        yield return new WaitForSeconds(12);



        if (commonVariables._fleezeControl <= 0 && !commonVariables._isShowLoading)
        {
            _currentlyShowMain = !_currentlyShowMain;

            if (_currentlyShowMain)
            {
                //機体反映
                _buildMachine._partsCode = playerParameter._partsCodeMain;
                _buildData._colorCode = playerParameter._colorMain;
                _buildLwep._partsCode = playerParameter._wepLCodeMain;
                _buildRwep._partsCode = playerParameter._wepRCodeMain;
            } else
            {
                //機体反映
                _buildMachine._partsCode = playerParameter._partsCodeSub;
                _buildData._colorCode = playerParameter._colorSub;
                _buildLwep._partsCode = playerParameter._wepLCodeSub;
                _buildRwep._partsCode = playerParameter._wepRCodeSub;
            }

            // The _rebuildSw flags are raised on all three builders after their codes change;
            // _alwaysRepaintMode stays on until fleezeControl returns to 0 and one more second has
            // passed.
            _buildMachine._rebuildSw = true;
            _buildLwep._rebuildSw = true;
            _buildRwep._rebuildSw = true;

            commonVariables._alwaysRepaintMode = true;



            while (commonVariables._fleezeControl > 0)
            {
                yield return null;
            }
            yield return new WaitForSeconds(1.0f);
            commonVariables._alwaysRepaintMode = false;
        }

        // Clearing the flag lets Update start the next cycle.
        _runningMachineChange = false;
    }


    #endregion

    #region Reconnect再接続処理


    /// <summary>
    /// Shows the error panel, with the error 1 message for 2 s, reconnects the same way Start does,
    /// then waits until insideLobby. If connectionFailProcess reports another failure meanwhile, it
    /// hides the reconnect message and quits with _reconnectOnce cleared so Update restarts it. On
    /// success it hides the panel, re-enables the lobby buttons and clears the error number.
    /// </summary>
    private IEnumerator reconnectProcess(int eType)
    {

        _errPanel.SetActive(true);

        if (eType == 1)
        {
            _err01.SetActive(true);
        }

        yield return new WaitForSeconds(2);
        _err01.SetActive(false);


        //接続を再開
        if (PhotonNetwork.connected)
        {
            PhotonNetwork.JoinLobby();
        } else
        {
            // Same region mapping as Start: 0 jp, 1 asia, 2 us, 3 eu, any other value jp.
            if (commonVariables._regionCode == 0)
            {
                PhotonNetwork.ConnectToRegion(CloudRegionCode.jp, "ba2" + config._gameVersion);
            } else if (commonVariables._regionCode == 1)
            {
                PhotonNetwork.ConnectToRegion(CloudRegionCode.asia, "ba2" + config._gameVersion);
            } else if (commonVariables._regionCode == 2)
            {
                PhotonNetwork.ConnectToRegion(CloudRegionCode.us, "ba2" + config._gameVersion);
            } else if (commonVariables._regionCode == 3)
            {
                PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, "ba2" + config._gameVersion);
            } else
            {
                PhotonNetwork.ConnectToRegion(CloudRegionCode.jp, "ba2" + config._gameVersion);
            }
        }

        _errReConnect.SetActive(true);

        while (!PhotonNetwork.insideLobby)
        {
            //再接続に失敗したら最初からやり直す
            if (_reconnectFailed)
            {
                _reconnectFailed = false;
                _errReConnect.SetActive(false);
                _reconnectOnce = false;
                yield break;
            }
            yield return null;
        }

        _errReConnect.SetActive(false);
        _errPanel.SetActive(false);

        _uiMachineLoadBtn.isEnabled = true;
        _uiCreateBtn.isEnabled = true;
        _uiMachineDesignBtn.isEnabled = true;
        _uiRegionBtn.isEnabled = true;

        _reconnectOnce = false;
        // Resetting the error to 0 lets the next failure start a fresh error cycle and lets
        // OnLeftRoom enable the buttons again.
        commonVariables._errNumber = 0;
    }


    #endregion
}
