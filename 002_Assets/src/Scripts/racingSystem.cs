/*
 * Runs one race scene from machine spawning to results and then routes play to the next scene.
 * Awake and Start set laps, checkpoints and special-voice odds from shared course data, then spawn
 * machines. Offline, one coroutine spawns the player and the CPUs locally; online, each client
 * spawns its own machine and the master client spawns the CPUs. Update acts as a state machine on
 * commonVariables._cv_raceStatus. Online, clients report their progress through a Photon custom
 * property "state", and the master client reads everyone's value before it starts the race or
 * moves everyone on. After the race, a ranking coroutine fills the top three, awards points,
 * stages the podium and sets _completeWpLoad, which the online advance logic waits for.
 */
using System.Collections;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using UnityEngine.SceneManagement;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Reads and writes nearly all race state through the static commonVariables, so several values are
/// left for the next scene to use.
/// </summary>
public class racingSystem : MonoBehaviour
{
    /// <summary>
    /// Counts up to the 0.6 second polling interval used while waiting for machines to spawn.
    /// </summary>
    private float _searchTimer;
    public GameObject _wpBase;
    /// <summary>
    /// Set when the race-end slow motion starts and cleared when results begin, so each coroutine
    /// starts once per race.
    /// </summary>
    private bool _endOnce = false;
    public PhotonView _photonView;
    /// <summary>
    /// One-based slot number taken from the first character of the Photon nickname; slot n spawns
    /// at _startPositions[n - 1].
    /// </summary>
    private int _myNumber = 0;
    private bool _raceStart = false;
    /// <summary>
    /// Keeps the online machine spawn from starting twice, since the polling check can pass on
    /// every 0.6 second tick.
    /// </summary>
    private bool _machineLoadOnce = false;
    private Hashtable _myProperties;
    /// <summary>
    /// Progress value published as the "state" custom property: 1 once the scene is running, 2 once
    /// the spawn has settled, 3 once results are shown.
    /// </summary>
    private int _state = 0;

    /// <summary>
    /// Start slots indexed by player slot. Offline the player takes slot 0 and CPUs take the
    /// following slots; online CPUs take slots 2 to 5.
    /// </summary>
    public GameObject[] _startPositions = new GameObject[8];
    public UILabel[] _resultPlayerNames;

    /// <summary>
    /// Player indices of first, second and third place. The value 9 marks an empty place during
    /// ranking.
    /// </summary>
    private int[] _ranks = { 9, 9, 9 };

    /// <summary>
    /// Podium positions for first, second and third place, also used for the time-attack result
    /// pose.
    /// </summary>
    public Transform[] _wpPos = new Transform[3];
    public GameObject _resultRanks;

    /// <summary>
    /// Set once on the master client so the delayed exit to the next scene is scheduled only one
    /// time.
    /// </summary>
    private bool _onlineGotoNext = false;
    /// <summary>
    /// Time spent on the online results screen. After 30 seconds the local client leaves on its
    /// own.
    /// </summary>
    private float _forceMoveTimer = 0f;
    /// <summary>
    /// Throttles the results-state publish and the master's readiness check to about every 0.5
    /// seconds.
    /// </summary>
    private float _resultNextTimer = 0;

    /// <summary>
    /// Grand prix points by place. Only the first three entries are used, giving 25, 15 and 10.
    /// </summary>
    private int[] _gpPointNum = { 25, 15, 10, 0, 0, 0 };
    public GameObject _debugObj;
    public UILabel _dbgText;

    private void Awake()
    {
        commonVariables.initVarBeforeRace();

        commonVariables._currentPlace = 1;
        commonVariables._fleezeControl = 0;

        vanishHex._forceHexEffect = false;

        myAnimControl._setWpPose = false;

        // Offline, the lap count is changed only for a multi-race grand prix. Online, it always
        // comes from the course table.
        if (PhotonNetwork.offlineMode)
        {
            if (commonVariables._raceMode == 2 && commonVariables._maxRaceCount > 1)
            {
                // Takes a two-digit lap count from the grand prix string, two characters per race.
                // For example, progress 1 reads characters 2 and 3.
                commonVariables._maxLap = int.Parse(singleData._gpData[commonVariables._singleSelectLv - 1,
                        commonVariables._singleSelectNum - 1, 3].Substring(2 * commonVariables._raceCurrentProgress, 2));
            }
        }
        else
        {
            // Column 2 of the course row for the course at the current race position holds the lap
            // count.
            commonVariables._maxLap = int.Parse(singleData._courseData[commonVariables._courseNumbers[commonVariables._raceCurrentProgress], 2]);
        }

        // A draw below 20 out of 1000 gives a 2% chance of the special voice, unless _keepSecret
        // is set. _alwaysSpVoice forces it on.
        int voiceNum = Random.Range(0, 1000);

        if (config._alwaysSpVoice || (!config._keepSecret && voiceNum < 20))
        {
            commonVariables._spVoiceFlag = true;
        }
        else
        {
            commonVariables._spVoiceFlag = false;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (config._usingDebug) _debugObj.SetActive(true);

        // Column 1 of the current course row gives the checkpoint count. rankCalcOffline scans
        // checkpoint columns up to this value.
        commonVariables._maxChkPoints = int.Parse(singleData._courseData[commonVariables._currentCourseNumber, 1]);

        // Online, the player starts ranked at the full player count until a real rank is worked
        // out.
        if (!PhotonNetwork.offlineMode) commonVariables._currentRank = commonVariables._currentRacingPlayerNumbers;

        _searchTimer = 0;

        if (PhotonNetwork.offlineMode)
        {
            StartCoroutine(loadMachines());
        }
        else
        {
            // Throws if the nickname does not start with a digit. Online spawning and ranking both
            // depend on this digit prefix.
            _myNumber = int.Parse(PhotonNetwork.player.NickName.Substring(0, 1));
            _raceStart = false;
            _machineLoadOnce = false;
            // Marks this client as having loaded the scene. The value reaches other clients at the
            // next polling tick.
            _state = 1;
        }

        SoundManager.Instance.PlayBGM(commonVariables._currentCourseNumber);
        SteamAchievements.UnlockAchievement("ACHIEVEMENT_01");
    }

    // Update is called once per frame
    void Update()
    {
        // Skipped while status is 4 because rankCalcOffline writes its own ranking summary into
        // _dbgText during results.
        if (config._usingDebug && commonVariables._cv_raceStatus != 4)
            _dbgText.text = "Status: " + commonVariables._cv_raceStatus + " F.C: " + commonVariables._fleezeControl + "  NoP: " + GameObject.FindGameObjectsWithTag("Player").Length + "  My name: " + PhotonNetwork.player.NickName + "\n" +
                            "P1t: " + commonVariables._timePlayer[0, 0] + " P2t: " + commonVariables._timePlayer[1, 0];

        //何らかの原因でphoton serverとの切断
        if (!PhotonNetwork.offlineMode && !PhotonNetwork.inRoom)
        {
            networkErrorProcess();
            return;
        }

        // Status 0 means the race is waiting for every machine to spawn. The checks below run only
        // every 0.6 seconds.
        if (commonVariables._cv_raceStatus == 0)
        {
            _searchTimer += Time.deltaTime;
            if (_searchTimer > 0.6f)
            {
                _searchTimer = 0f;

                //機体生成完了待ち
                if (PhotonNetwork.offlineMode)
                {
                    int playerCount = GameObject.FindGameObjectsWithTag("Player").Length;
                    // Starts offline only when the number of Player-tagged objects matches the
                    // expected racer count and _fleezeControl has dropped to zero.
                    if (commonVariables._currentRacingPlayerNumbers == playerCount && commonVariables._fleezeControl == 0) commonVariables._cv_raceStatus = 1;
                }
                else
                {
                    //機体生成完了待ち
                    int stateCount = 0;
                    int machineFinCount = 0;

                    // Rejected IDs count as both loaded and spawned, so they never block the
                    // start. Observers ("obs" true) count toward neither, so any observer in the
                    // room keeps both totals below PlayerCount.
                    for (int i = 0; i < PhotonNetwork.room.PlayerCount; i++)
                    {
                        if (NetworkSync.IsRejectID(PhotonNetwork.playerList[i].ID))
                        {
                            stateCount++;
                            machineFinCount++;
                            continue;
                        }

                        Hashtable _state = PhotonNetwork.playerList[i].CustomProperties;

                        if ((bool)_state["obs"] == false)
                        {
                            if ((int)_state["state"] == 1) stateCount++;

                            if ((int)_state["state"] == 2)
                            {
                                machineFinCount++;
                                stateCount++;
                            }
                        }

                    }

                    // Sends sendStart on every tick while all players report state 2. Once status
                    // becomes 1 this branch no longer runs, so the repeats stop.
                    if (machineFinCount >= PhotonNetwork.room.PlayerCount && PhotonNetwork.isMasterClient == true)
                    {
                        _photonView.RPC("sendStart", PhotonTargets.All);
                        Debug.Log("#MACHINE LORDED");
                    }

                    // Once every player has loaded the scene, this client spawns its own machine
                    // through loadMachineOnline.
                    if (stateCount >= PhotonNetwork.room.PlayerCount && _machineLoadOnce == false)
                    {
                        _machineLoadOnce = true;
                        Debug.Log("#RACE SCENE LORDED");
                        StartCoroutine(loadMachineOnline());
                    }

                    _myProperties = PhotonNetwork.player.CustomProperties;
                    // Publishes the integer field _state, not the Hashtable local of the same name
                    // inside the loop.
                    _myProperties["state"] = _state;
                    PhotonNetwork.player.SetCustomProperties(_myProperties);

                }
            }
            return;
        }

        if (commonVariables._cv_raceStatus == 1)
        {
            return;
        }

        // Status 2 is the race in progress. Only time attack (mode 3) adds frame time to the
        // course time here.
        if (commonVariables._cv_raceStatus == 2)
        {
            if (commonVariables._raceMode == 3) commonVariables._tatkTime += Time.deltaTime;

            return;
        }

        if (commonVariables._cv_raceStatus == 3)
        {
            // Status 3 is the race end. The slow-motion effect starts once, guarded by _endOnce.
            if (!_endOnce)
            {
                _endOnce = true;
                StartCoroutine("raceEndProcess");
            }

            return;
        }

        if (commonVariables._cv_raceStatus == 4)
        {
            if (_endOnce)
            {
                _endOnce = false;
                // Counted before ranking so the scene routing later compares the finished race
                // count with _maxRaceCount.
                commonVariables._raceCurrentProgress++;

                if (commonVariables._isOnline)
                {
                    // Online results use the same ranking coroutine as offline races. Only offline
                    // time attack takes the leaderboard path.
                    StartCoroutine("rankCalcOffline");
                }
                else
                {
                    //offlineでタイムアタックの場合はハイスコア登録レースに
                    if (commonVariables._raceMode == 3)
                    {
                        StartCoroutine(rankCalcTatk());
                    }
                    else
                    {
                        StartCoroutine("rankCalcOffline");
                    }
                }

            }

            //次レース自動移動について
            if (commonVariables._isOnline && commonVariables._completeWpLoad)
            {
                // Results are visible once _completeWpLoad is true, so this client reports state
                // 3.
                _state = 3;

                _resultNextTimer += Time.deltaTime;
                if (_resultNextTimer > 0.5f)
                {
                    _myProperties = PhotonNetwork.player.CustomProperties;
                    _myProperties["state"] = _state;
                    PhotonNetwork.player.SetCustomProperties(_myProperties);

                    // The master client waits until every non-rejected player reports 3, then
                    // schedules a single exit for the whole room.
                    if (PhotonNetwork.isMasterClient && !_onlineGotoNext)
                    {
                        int _stateCount = 0;
                        for (int i = 0; i < PhotonNetwork.room.PlayerCount; i++)
                        {
                            if (NetworkSync.IsRejectID(PhotonNetwork.playerList[i].ID))
                            {
                                _stateCount++;
                                continue;
                            }

                            Hashtable _state = PhotonNetwork.playerList[i].CustomProperties;
                            if ((int)_state["state"] == 3) _stateCount++;
                        }

                        if (_stateCount >= PhotonNetwork.room.PlayerCount)
                        {
                            _onlineGotoNext = true;
                            StartCoroutine(exitRaceDelay());
                            Debug.Log("#EXIT RACE DELAY START");
                        }
                    }
                    _resultNextTimer = 0;
                }

                // After 30 seconds on results, exitRaceOnline is called on this client alone,
                // whatever the other players have reported.
                _forceMoveTimer += Time.deltaTime;
                if(_forceMoveTimer > 30f)
                {
                    _photonView.RPC("exitRaceOnline", PhotonNetwork.player);
                }

            }
            return;
        }

    }

    /// <summary>
    /// Spawns offline racers 0.1 seconds apart. The local player is always index 0, and the rest
    /// are CPU machines.
    /// </summary>
    IEnumerator loadMachines()
    {
        for (int j = 0; j < commonVariables._currentRacingPlayerNumbers; j++)
        {
            GameObject loadObj;

            if (j == 0)
            {
                //プレイヤー機体
                loadObj = Instantiate(Resources.Load("Player3"), _startPositions[j].transform.position, _startPositions[j].transform.rotation)as GameObject;
                machineInitialize _mi = loadObj.GetComponent<machineInitialize>();
                _mi._isMine = true;
                _mi.initMachine();

                // The leading "0" is dropped again by Substring(1) when the podium name labels are
                // filled.
                loadObj.name = "0" + playerParameter._networkName;
            }
            else
            {
                //CPU機体
                loadObj = Instantiate(Resources.Load("Player3"), _startPositions[j].transform.position, _startPositions[j].transform.rotation)as GameObject;
                machineInitialize _mi = loadObj.GetComponent<machineInitialize>();
                _mi.initMachine();
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Spawns this client's machine, lets the master add CPU machines, then waits for the spawn to
    /// settle before reporting state 2.
    /// </summary>
    IEnumerator loadMachineOnline()
    {

        //自分の機体
        GameObject loadObj = PhotonNetwork.Instantiate("Player3", _startPositions[_myNumber - 1].transform.position, _startPositions[_myNumber - 1].transform.rotation, 0);
        // Only the locally owned machine is flagged _isMine before initMachine runs.
        machineInitialize _mi = loadObj.GetComponent<machineInitialize>();
        _mi._isMine = true;
        _mi.initMachine();

        yield return new WaitForSeconds(0.1f);

        if (PhotonNetwork.isMasterClient)
        {
            GameObject _cpuObj = null;

            // Slots 2 to 5 hold CPU machines when their _cpuUsing entry is not empty. Other slots
            // are left for human players.
            for (int j = 2; j < 6; j++)
            {
                if (commonVariables._cpuUsing[j] != string.Empty)
                {
                    // Two characters starting at index 3 of the CPU entry are parsed as the value
                    // passed on as _onlineAIrnd.
                    int _rnd = int.Parse(commonVariables._cpuUsing[j].Substring(3, 2));

                    // Spawned as room scene objects, so the CPU machines belong to the room rather
                    // than to a single player.
                    _cpuObj = PhotonNetwork.InstantiateSceneObject("Player3", _startPositions[j].transform.position, _startPositions[j].transform.rotation, 0, null);
                    _mi = _cpuObj.GetComponent<machineInitialize>();
                    _mi._onlineAInum = j;
                    _mi._onlineAIrnd = _rnd;
                }

                yield return null;
                // Every slot waits one frame plus 2 seconds, even when no CPU is spawned, so
                // spawning all CPUs takes at least 8 seconds on the master.
                yield return new WaitForSeconds(2);
            }
        }

        //master clientが生成したCPU機体の生成完了待ち
        yield return new WaitForSeconds(2);
        // Waits until _fleezeControl reaches zero, then resets it and sets state 2 so Update can
        // publish it.
        while (commonVariables._fleezeControl > 0)
        {
            yield return null;
        }

        commonVariables._fleezeControl = 0;
        _state = 2;

    }

    //衝突してからレース終了までちょっとスローする
    IEnumerator raceEndProcess()
    {
        // Slows the game to a fifth of normal speed. Because WaitForSeconds uses scaled time, the
        // 0.3 seconds lasts about 1.5 real seconds.
        racingUI._mesNumber = 2;

        Time.timeScale = 0.2f;
        yield return new WaitForSeconds(0.3f);
        Time.timeScale = 1;

        yield break;
    }

    //順位掲示してから再開
    IEnumerator rankCalcOffline()
    {

        // Builds ranking data for each racer, inserts each racer into the three-place _ranks
        // table, awards points, then starts setPodium.
        yield return new WaitForSeconds(2);

        // Column 0 of _timePlayer is a racer's finish time, and any positive value counts as
        // finished.
        int playerNum = commonVariables._currentRacingPlayerNumbers;

        //比較用値をセット
        ValueForRank[] valueForRanks = new ValueForRank[playerNum];  //各要素のcheckPointCountを見ると、それぞれ直近で越えたチェックポイントの番号がわかる

        for (int a = 0; a < playerNum; a++)
        {
            if (commonVariables._timePlayer[a, 0] > 0)
            {
                valueForRanks[a].isClear = true;
                valueForRanks[a].clearTime = commonVariables._timePlayer[a, 0];
            }

            valueForRanks[a].lapCount = commonVariables._lapPlayer[a];
            // Scans from the last checkpoint down to 1 and keeps the highest one with a recorded
            // time. The value stays 0 if no checkpoint is recorded.
            for (int j = commonVariables._maxChkPoints; j > 0; j--)
            {
                if (commonVariables._timePlayer[a, j] > 0)
                {
                    valueForRanks[a].checkPointCount = j;
                    break;
                }
            }
            // A smaller distance to the next point ranks higher when laps and checkpoints are
            // equal.
            valueForRanks[a].nextDistance = commonVariables._endDistance[a];
        }

        for (int i = 0; i < playerNum; i++)
        {
            // Insertion sort into three places. The racer takes the first place it beats, and
            // lower entries shift down with the third dropped. For example, with times 50 and 40
            // and a third racer not finished: [0,9,9], then [1,0,9], then [1,0,2]. Finished racers
            // beat unfinished ones. Between finished racers the faster time wins. Unfinished
            // racers compare laps, then checkpoints, then distance.
            for (int j = 0; j < 3; j++)
            {
                //nullのナンバーは上位3台まで入っていない。つまり、一個前のナンバーよりも、こっちが上位入りできるのを自動保証
                //クリアしているかどうか、クリアタイムが早いかどうかで順位を決める
                //プラス、ラップ、さらにチェックポイント数、さらに距離で、現在の順位計算

                if (_ranks[j] == 9 ||
                    (valueForRanks[i].isClear && !valueForRanks[_ranks[j]].isClear) ||
                    (valueForRanks[i].isClear && valueForRanks[_ranks[j]].isClear && valueForRanks[i].clearTime < valueForRanks[_ranks[j]].clearTime) ||
                    (!valueForRanks[i].isClear && !valueForRanks[_ranks[j]].isClear && valueForRanks[i].lapCount > valueForRanks[_ranks[j]].lapCount) ||
                    (!valueForRanks[i].isClear && !valueForRanks[_ranks[j]].isClear && valueForRanks[i].lapCount == valueForRanks[_ranks[j]].lapCount && valueForRanks[i].checkPointCount > valueForRanks[_ranks[j]].checkPointCount) ||
                    (!valueForRanks[i].isClear && !valueForRanks[_ranks[j]].isClear && valueForRanks[i].lapCount == valueForRanks[_ranks[j]].lapCount && valueForRanks[i].checkPointCount == valueForRanks[_ranks[j]].checkPointCount && valueForRanks[i].nextDistance < valueForRanks[_ranks[j]].nextDistance))
                {
                    // Shifts places j to 1 down one step, discarding the old third place, before
                    // the new racer is written at j.
                    for (int k = 2; k > j; k--)
                    {
                        _ranks[k] = _ranks[k - 1];
                    }
                    _ranks[j] = i;
                    break;
                }
            }
        }

        for(int i = 0; i < 3; i++)
        {
            Debug.LogWarning("Rank[" + i + "] : " + _ranks[i]);
        }

        yield return null;

        //自分の順位を格納
        if (!PhotonNetwork.offlineMode) {

            int _myNum = int.Parse(PhotonNetwork.player.NickName.Substring(0, 1)) - 1;

            // Online, _currentRank becomes a zero-based podium index only when this client is in
            // the top three. Otherwise it keeps the player count set in Start.
            for (int i = 0; i < 3; i++) {
                if (_myNum == _ranks[i])
                {
                    commonVariables._currentRank = i;
                    break;
                }
            }

        }

        //オフライングランプリの時は、ポイント加算処理
        commonVariables._gpPointsTmp = new int[6];
        // _playerGpPoints keeps the running grand prix total, while the fresh _gpPointsTmp holds
        // only this race's points.
        commonVariables._playerGpPoints[_ranks[0]] += _gpPointNum[0];
        commonVariables._playerGpPoints[_ranks[1]] += _gpPointNum[1];
        commonVariables._gpPointsTmp[_ranks[0]] += _gpPointNum[0];
        commonVariables._gpPointsTmp[_ranks[1]] += _gpPointNum[1];
        // Third place gets its points and appears in the debug line only when this length test
        // passes. Otherwise the debug line lists just two places.
        if (commonVariables._playerGpPoints.Length >= _ranks[2])
        {
            commonVariables._playerGpPoints[_ranks[2]] += _gpPointNum[2];
            commonVariables._gpPointsTmp[_ranks[2]] += _gpPointNum[2];
            _dbgText.text = "r1: " + _ranks[0] + "(" + commonVariables._playerGpPoints[_ranks[0]] + ")  r2: " + _ranks[1] + "(" + commonVariables._playerGpPoints[_ranks[1]] + ")  r3: " + _ranks[2] + "(" + commonVariables._playerGpPoints[_ranks[2]] + ")";
        }
        else
        {
            _dbgText.text = "r1: " + _ranks[0] + "(" + commonVariables._playerGpPoints[_ranks[0]] + ")  r2: " + _ranks[1] + "(" + commonVariables._playerGpPoints[_ranks[1]] + ")";
        }

        Debug.Log(commonVariables._currentRank);
        Debug.Log("r1: " + _ranks[0] + "  r2: " + _ranks[1] + "  r3: " + _ranks[2]);

        // Starts the podium staging, which later sets _completeWpLoad for the online advance
        // logic.
        StartCoroutine("setPodium");

        yield return null;

    }

    //表彰台セット
    IEnumerator setPodium()
    {
        // Keeps the machineInitialize of each podium machine so their parts can be rebuilt once
        // the podium is shown.
        machineInitialize[] _init3 = new machineInitialize[3];

        yield return new WaitForSeconds(1);

        myAnimControl._setWpPose = true;

        yield return new WaitForSeconds(1);

        // Disables the main race camera, leaving the view to the podium scene objects turned on
        // below.
        Camera.main.gameObject.SetActive(false);

        //四位以下を非表示にする
        for (int i = 0; i < 6; i++)
        {
            // Any index 0 to 5 not in the top three is hidden. Offline, index 0 is the local
            // player stored in _myPlayer.
            if (_ranks[0] != i && _ranks[1] != i && _ranks[2] != i)
            {
                if (PhotonNetwork.offlineMode)
                {
                    if (i == 0)
                    {
                        commonVariables._myPlayer.SetActive(false);
                    }
                    else
                    {
                        if (commonVariables._otherPlayers[i] != null) commonVariables._otherPlayers[i].SetActive(false);
                    }
                }
                else
                {
                    if (commonVariables._otherPlayers[i] != null)
                    {
                        commonVariables._otherPlayers[i].SetActive(false);
                        Debug.Log("SetActive: false " + i + "_" + commonVariables._otherPlayers[i].name);
                    }
                }
            }
        }

        // Offline, 99 means off the podium. It is replaced below if the local player is placed.
        if (PhotonNetwork.offlineMode) commonVariables._currentRank = 99;

        //一位から表彰台に載せていく
        for (int i = 0; i < 3; i++)
        {
            if (PhotonNetwork.offlineMode)
            {

                if (_ranks[i] == 0)
                {
                    commonVariables._myPlayer.transform.position = _wpPos[i].position;
                    commonVariables._myPlayer.transform.rotation = _wpPos[i].rotation;
                    // Each podium machine is made kinematic so physics cannot move it off its
                    // podium position.
                    commonVariables._myPlayer.GetComponent<Rigidbody>().isKinematic = true;
                    commonVariables._currentRank = i;

                    // Object names carry a one-character prefix, which is removed for the name
                    // label.
                    _resultPlayerNames[i].text = commonVariables._myPlayer.name.Substring(1);
                    _init3[i] = commonVariables._myPlayer.GetComponent<machineInitialize>();
                }
                else
                {
                    // A place still marked 9, or a missing machine, leaves that podium position
                    // and label empty.
                    if (_ranks[i] != 9 && commonVariables._otherPlayers[_ranks[i]] != null)
                    {
                        commonVariables._otherPlayers[_ranks[i]].GetComponent<Rigidbody>().isKinematic = true;
                        yield return null;
                        commonVariables._otherPlayers[_ranks[i]].transform.position = _wpPos[i].position;
                        commonVariables._otherPlayers[_ranks[i]].transform.rotation = _wpPos[i].rotation;

                        _resultPlayerNames[i].text = commonVariables._otherPlayers[_ranks[i]].name.Substring(1);
                        _init3[i] = commonVariables._otherPlayers[_ranks[i]].GetComponent<machineInitialize>();
                    }
                }
            }
            else
            {
                //オンラインはPhotonTransformViewの影響を受けないように削除してから、RigidBody固めて、位置変更
                if (_ranks[i] != 9 && commonVariables._otherPlayers[_ranks[i]] != null)
                {
                    // Online, the synced transform component is removed first so network updates
                    // do not override the podium position. The move waits one frame after the
                    // machine becomes kinematic.
                    Destroy(commonVariables._otherPlayers[_ranks[i]].GetComponent<PhotonTransformView>());
                    commonVariables._otherPlayers[_ranks[i]].GetComponent<Rigidbody>().isKinematic = true;
                    yield return null;
                    commonVariables._otherPlayers[_ranks[i]].transform.position = _wpPos[i].position;
                    commonVariables._otherPlayers[_ranks[i]].transform.rotation = _wpPos[i].rotation;

                    _resultPlayerNames[i].text = commonVariables._otherPlayers[_ranks[i]].name.Substring(1);
                    _init3[i] = commonVariables._otherPlayers[_ranks[i]].GetComponent<machineInitialize>();
                }
            }

            yield return null;
        }

        yield return new WaitForSeconds(1);

        _wpBase.SetActive(true);
        yield return new WaitForSeconds(2);

        //表彰台機体のパーツを再読込み（崩れ防止）
        for (int i = 0; i < 3; i++)
        {
            // Sets the rebuild flag on the body and on both weapons, one frame apart, for each
            // podium machine.
            if (_init3[i] != null)
            {
                _init3[i]._buildMachine._rebuildSw = true;
                yield return null;
                _init3[i]._buildWepL._rebuildSw = true;
                yield return null;
                _init3[i]._buildWepR._rebuildSw = true;
                yield return null;
            }
        }

        //本体と武装の生成用の時間稼ぎ
        yield return new WaitForSeconds(3);

        // Tells the online advance logic in Update that results are now on screen.
        commonVariables._completeWpLoad = true;

        // Rank 0 plays voice 18, ranks 1 and 2 play voice 17, and any other value, including 99,
        // plays voice 16.
        if (commonVariables._currentRank == 0)
        {
            SoundManager.Instance.PlayVoice(config._voiceType, 18);
        }
        else if (commonVariables._currentRank == 1 || commonVariables._currentRank == 2)
        {
            SoundManager.Instance.PlayVoice(config._voiceType, 17);
        }
        else
        {
            SoundManager.Instance.PlayVoice(config._voiceType, 16);
        }

        //処理終了

    }

    //タイムアタック時のオインラインランキング取得と順位計算

    IEnumerator rankCalcTatk()
    {

        // Time attack results: remove the other machines, pose the player, and work out a rank
        // from the online board or from the local top-five table.
        yield return new WaitForSeconds(1);

        myAnimControl._setWpPose = true;

        yield return new WaitForSeconds(1);

        // Unlike setPodium, only the Camera component is disabled here. The camera object stays
        // active.
        Camera.main.enabled = false;

        //自機を除いた処理対象の機体を削除する
        for (int i = 0; i < 6; i++)
        {
            // Destroys every tracked machine except the player's own, one per frame.
            if (commonVariables._otherPlayers[i] != null && commonVariables._otherPlayers[i] != commonVariables._myPlayer)
            {
                Destroy(commonVariables._otherPlayers[i]);
                yield return null;
            }
        }

        //移動
        commonVariables._myPlayer.transform.position = _wpPos[0].position;
        // In time attack only the player's machine is shown, at the first-place podium position.
        commonVariables._myPlayer.transform.rotation = _wpPos[0].rotation;

        // Rank uploads run only outside trial mode when saving is enabled. Otherwise the local
        // table is updated instead.
        if (!config._trialMode && config._isGameSaving)
        {

            KiiBucket _bk = Kii.Bucket("course" + commonVariables._currentCourseNumber);
            string _name = playerParameter._networkName;
            string _steamID = playerParameter._steamID;

            yield return null;

            // Looks up this player's existing record by name in the bucket for the current course.
            KiiClause _clause = KiiClause.Equals("name", _name);
            KiiQuery _query = new KiiQuery(_clause);

            //Save失敗でもCount続行
            bool _saveChk = false;

            //自分のデータがあった場合（または確認できなかった場合）はtrue
            bool _hasDataCalc = false;

            // The callback sets _saveChk, and the coroutine polls that flag to wait for the
            // asynchronous query.
            _bk.Query(_query, (result, e) =>
            {
                // On a query error the player is treated as already having a record, so no new
                // record is created and ranking continues.
                if (e != null)
                {
                    Debug.Log("Rank update error\n" + e.ToString());
                    _hasDataCalc = true;
                    _saveChk = true;
                    return;
                }

                //その名前での保存結果が見つかった時、前回のタイムより早かったら、結果を保存する
                foreach (KiiObject obj in result)
                {
                    // A stored record is overwritten only when its time is slower than the new
                    // time. It still counts as existing even when it is not faster.
                    if (obj.GetDouble("time") > commonVariables._tatkTime)
                    {
                        obj["time"] = commonVariables._tatkTime;
                        obj["date"] = long.Parse(commonVariables._serverTime);
                        obj["sid"] = _steamID;

                        obj.Save();
                    }

                    _hasDataCalc = true;
                }

                //終わり
                _saveChk = true;

                return;
            }
            );

            yield return null;

            // The first wait covers the lookup. The flag is reset before it is reused for the
            // later count query.
            while (!_saveChk)
                yield return null;

            //空リセット
            _saveChk = false;

            //その名前での保存結果が見つからなかった場合、新規で登録する
            if (!_hasDataCalc)
            {
                // No record under this name was found, so a new one is created with time, name,
                // server date and Steam ID.
                KiiBucket _bucket = Kii.Bucket("course" + commonVariables._currentCourseNumber);
                KiiObject _obj = _bucket.NewKiiObject();

                _obj["time"] = commonVariables._tatkTime;
                _obj["name"] = _name;
                _obj["date"] = long.Parse(commonVariables._serverTime);
                _obj["sid"] = _steamID;

                _obj.Save();

                _saveChk = true;

            }
            else
            {
                _saveChk = true;
            }

            yield return null;

            // Both branches above set the flag without waiting, so this loop ends at once.
            while (!_saveChk)
                yield return null;

            //空リセット
            _saveChk = false;

            yield return new WaitForSeconds(1);

            //順位計算
            _bk = Kii.Bucket("course" + commonVariables._currentCourseNumber);

            //時間条件（ひと月前まで）
            long _monthAgo = long.Parse(commonVariables._serverTime) - 2592000000;

            Debug.Log(_monthAgo);

            // Counts records no slower than the player's time whose date is later than the cutoff.
            // The player's own record is included, so the count is already a one-based rank.
            _clause = KiiClause.And(KiiClause.LessThanOrEqual("time", commonVariables._tatkTime), KiiClause.GreaterThan("date", _monthAgo));
            _query = new KiiQuery(_clause);

            int rank = 0;

            // The count callback sets rank and the flag. On failure, rank is set to 999999.
            _bk.Count(_query, (KiiBucket b, KiiQuery q, int count, System.Exception e) =>
            {
                if (e != null)
                {
                    Debug.Log("Rank count error");
                    rank = 999999;
                    _saveChk = true;
                    return;
                }

                rank = count;
                _saveChk = true;
            }
            );

            //UI表示・順位を表示するための時間稼ぎ
            yield return new WaitForSeconds(1);

            while (!_saveChk)
                yield return null;

            // A count of zero is shown as first place.
            if (rank == 0) rank = 1;

            commonVariables._currentRank = rank;

        }
        else
        {
            //オフラインでのタイムアタック順位比較は、自分の新記録を当てはめてからソートして、自分の順位を求める

            int _rank = 5;

            // Starts at 5 and loses one for each stored time the new time beats. The result is the
            // zero-based insert position in a list sorted fastest first. For example, with times
            // 30, 35, 40, 45, 50 and a new time of 38, it beats three, giving position 2 and a
            // displayed rank of 3.
            for (int i = 0; i < 5; i++)
            {
                float _playerTime = float.Parse(commonVariables._offlineTatkData[i, 1]);
                if (commonVariables._tatkTime < _playerTime)
                    _rank--;
            }

            // The stored position is zero-based, so one is added for the displayed rank. A
            // position of 5 shows as 6 and saves nothing.
            commonVariables._currentRank = _rank + 1;

            yield return null;

            //データ保存
            if (_rank < 4)
            {
                // Moves entries from position 3 down to the new position one slot lower, which
                // drops the old fifth entry.
                for (int i = 3; i >= _rank; i--)
                {
                    commonVariables._offlineTatkData[i + 1, 0] = commonVariables._offlineTatkData[i, 0];
                    commonVariables._offlineTatkData[i + 1, 1] = commonVariables._offlineTatkData[i, 1];
                }

                // Times are stored as two-decimal strings and parsed back to float when written to
                // PlayerPrefs.
                commonVariables._offlineTatkData[_rank, 0] = commonVariables._offlineTatkPlayerName;
                commonVariables._offlineTatkData[_rank, 1] = commonVariables._tatkTime.ToString("f2");

                // Rewrites all five PlayerPrefs entries for the selected table, with keys numbered
                // 1 to 5.
                for (int i = 1; i <= 5; i++)
                {
                    PlayerPrefs.SetString("otak_name_" + commonVariables._offlineTatkSelectNum + "_" + i, commonVariables._offlineTatkData[i - 1, 0]);
                    PlayerPrefs.SetFloat("otak_time_" + commonVariables._offlineTatkSelectNum + "_" + i, float.Parse(commonVariables._offlineTatkData[i - 1, 1]));
                }
            }
            else if (_rank == 4)
            {

                // Position 4 only replaces the last entry, so no shifting is needed.
                commonVariables._offlineTatkData[_rank, 0] = commonVariables._offlineTatkPlayerName;
                commonVariables._offlineTatkData[_rank, 1] = commonVariables._tatkTime.ToString("f2");

                for (int i = 1; i <= 5; i++)
                {
                    PlayerPrefs.SetString("otak_name_" + commonVariables._offlineTatkSelectNum + "_" + i, commonVariables._offlineTatkData[i - 1, 0]);
                    PlayerPrefs.SetFloat("otak_time_" + commonVariables._offlineTatkSelectNum + "_" + i, float.Parse(commonVariables._offlineTatkData[i - 1, 1]));
                }
            }
        }

        // Hides the place result display before the podium base is shown, since the time attack
        // rank is set in _currentRank.
        _resultRanks.SetActive(false);
        yield return new WaitForSeconds(1);

        _wpBase.SetActive(true);
        commonVariables._completeWpLoad = true;


        SoundManager.Instance.PlayVoice(config._voiceType, 16);
    }

    IEnumerator exitRaceDelay()
    {
        // The master client calls this once when everyone shows results. It waits 9 seconds, then
        // moves every client on together.
        yield return new WaitForSeconds(9);

        _photonView.RPC("exitRaceOnline", PhotonTargets.All);
    }

    /// <summary>
    /// Waits one frame, then routes to the next scene through forceNextRace.
    /// </summary>
    IEnumerator forceExitRace()
    {
        yield return null;

        forceNextRace();
    }

    //リザルトから次のレースに進む時の処理（順位確定後に移動した場合は、forceNextRaceがコールされる）
    void forceNextRace()
    {
        // Same routing as exitRaceOnline, without the achievement unlock or the data save.
        commonVariables.initVarAfterRace();

        //プレイ回数が１回だったら、ロビーに戻る
        if (commonVariables._maxRaceCount == 1)
        {
            // A single-race session returns to the lobby.
            commonVariables._loadSceneName = "omLobby";
            commonVariables._currentPlace = 0;
        }
        else
        {
            //総レース数までやったらグランプリリザルト画面に移動する
            if (commonVariables._maxRaceCount == commonVariables._raceCurrentProgress)
            {
                //ロードシーン名は、グランプリリザルト画面
                commonVariables._loadSceneName = "gpResult";
            }
            else
            {
                //ロードシーン名を、まだのシーンにする。番号の何番目か？というので、コースナンバーを取ってきて、ロードシーンに設定する。（コース番号は0から始まるので3番目にやるものは3番に入っている）
                commonVariables._currentCourseNumber = commonVariables._courseNumbers[commonVariables._raceCurrentProgress];
                // _raceCurrentProgress was already counted for the finished race, so it indexes
                // the next course. For example, with three races, progress 2 selects
                // _courseNumbers[2]. The scene name is "raceC0" followed by that number.
                commonVariables._loadSceneName = "raceC0" + commonVariables._currentCourseNumber;
            }
        }

        //短縮ロードシーン
        SceneManager.LoadScene("loading");
    }

    /// <summary>
    /// Public entry point with an empty body.
    /// </summary>
    public void retryOfflineGp()
    {
    }

    void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        // Only racers, not observers, are logged when they leave. The name is logged without its
        // leading slot digit.
        bool _streamChk = (bool)player.CustomProperties["obs"];

        if (_streamChk == false) Debug.Log("Left Racing Player: " + player.NickName.Substring(1));
    }

    void OnDisconnectedFromPhoton()
    {
        Debug.Log("OnDisconnectedFromPhoton");
        networkErrorProcess();
    }

    private void networkErrorProcess()
    {
        // Error code 1 is stored and race state is cleared before routing to the lobby through the
        // loading scene.
        commonVariables._errNumber = 1;
        commonVariables.initVarAfterRace();
        commonVariables._loadSceneName = "omLobby";
        commonVariables._currentPlace = 0;
        //短縮ロードシーン
        SceneManager.LoadScene("loading");
    }

    void OnApplicationQuit()
    {
        // Stops controller vibration when the application quits during a race.
        forcefeedbackManage.stopVibration();
    }

    [PunRPC]
    public void sendStart()
    {
        // Called on all clients by the master. Status 1 leaves Update idle, and the countdown is
        // driven elsewhere.
        commonVariables._cv_raceStatus = 1;
    }


    [PunRPC]
    public void exitRaceOnline()
    {
        // Clears race state, then picks the lobby, the grand prix result or the next course in the
        // same way as forceNextRace.
        commonVariables.initVarAfterRace();

        if (commonVariables._maxRaceCount == 1)
        {
            //ロードシーン名は、メインメニュー
            commonVariables._loadSceneName = "omLobby";
            commonVariables._currentPlace = 0;
            // Reaching the end of a single-race online session unlocks the second achievement.
            SteamAchievements.UnlockAchievement("ACHIEVEMENT_02");
        }
        else
        {
            //総レース数までやったらグランプリリザルト画面に移動する
            if (commonVariables._maxRaceCount == commonVariables._raceCurrentProgress)
            {
                //ロードシーン名は、グランプリリザルト画面
                commonVariables._loadSceneName = "gpResult";
            }
            else
            {
                //ロードシーン名を、まだのシーンにする。番号の何番目か？というので、コースナンバーを取ってきて、ロードシーンに設定する。（コース番号は0から始まるので3番目にやるものは3番に入っている）
                commonVariables._currentCourseNumber = commonVariables._courseNumbers[commonVariables._raceCurrentProgress];
                commonVariables._loadSceneName = "raceC0" + commonVariables._currentCourseNumber;
            }
        }

        // Saves player data before the loading scene is loaded.
        playerParameter.saveAcvData();

        //短縮ロードシーン
        SceneManager.LoadScene("loading");
    }

    /// <summary>
    /// Value type, so unfinished racers keep false and zero defaults, and a racer with no recorded
    /// checkpoint has a checkPointCount of 0.
    /// </summary>
    private struct ValueForRank
    {
        public bool isClear;
        public float clearTime;
        public int lapCount;
        public int checkPointCount;
        public float nextDistance;
    }

}
