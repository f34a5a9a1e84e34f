/*
 * Runs the pre-race showroom. Start resets the shared flags, starts a 60 s countdown, shows racer
 * names and builds the first racer's machine. When the countdown reaches zero, Update sets the
 * current course and loads the "loading" scene. updateScene copies the selected racer's part and
 * colour codes from their custom properties into the build components and triggers rebuilds; the
 * player01–06 buttons are ignored until it finishes. Clients that are not the master fetch the
 * master's remaining time through the getTime/sendTime RPCs. Once the skip requests reach the
 * racer count, the master sets every timer to 1 s. Racers are players whose nickname does not
 * start with "#", and displayed names drop the first character.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class showroomSc : MonoBehaviour
{
    public PhotonView _photonview;

	public UILabel _title;
	public UILabel[] _playerName;
    public UILabel _timeRest;
    /// <summary>
    /// Seconds left before the race scene loads.
    /// </summary>
    private float _tRest;

    private int _currentViewNum;

	public GameObject _baseObj;
	public buildMachine[] _buildMachine;
	public buildWeapon[] _buildLwep;
	public buildWeapon[] _buildRwep;
    public machineBuildingData[] _buildData;

    public machineStatus[] _machineStatus;
    public myAnimControl[] _myAnimControl;

    private bool _isBuilding = false;

    public UIButton _skipBtn;
    private bool _isSkipReqest = false;
    /// <summary>
    /// Counts the sendSkipReq RPCs received. This includes the local one, because each request is
    /// sent to all players.
    /// </summary>
    private int _skipReqNumber = 0;
    private int _allPlayerNumber = 0;
    /// <summary>
    /// Makes the master broadcast the skip time only once.
    /// </summary>
    private bool _skipSendOnce = false;

    // Use this for initialization
    void Start()
	{
		commonVariables._fleezeControl = 0;
		commonVariables._buildRefreshing = 0;
		this._tRest = 60.0f;

		this._currentViewNum = 1;
		this.setPlayerName();

		// _isBuilding is set before the first build so the view buttons are ignored until it ends.
		this._isBuilding = true;
		StartCoroutine(this.updateScene());

        if (!PhotonNetwork.isMasterClient)
        {
            StartCoroutine(this.getTimeDelay());
        }

        // The lap count comes from column 2 of the course data row for the first selected course.
        // int.Parse throws if that entry is not numeric.
        commonVariables._maxLap = int.Parse(singleData._courseData[commonVariables._courseNumbers[0], 2]);
		commonVariables._lockRank = 0;
		commonVariables._raceMode = 1;

		ExitGames.Client.Photon.Hashtable _hash = PhotonNetwork.player.CustomProperties;
		_hash["ready"] = false;
		PhotonNetwork.player.SetCustomProperties(_hash);

		// The coroutine's first count runs inside Start, so _allPlayerNumber is already set before
		// the first Update.
		StartCoroutine(this.countInRoomPlayerNumber());
    }

    // Update is called once per frame
    void Update()
	{
		if (this._tRest > 0)
		{
			this._tRest -= Time.deltaTime;
		}
		else
		{
			this._tRest = 0.0f;
			Debug.Log("#GO RACE");

			commonVariables._fleezeControl = 0;
			commonVariables._buildRefreshing = 0;
			commonVariables._alwaysRepaintMode = false;

			commonVariables._currentCourseNumber = commonVariables._courseNumbers[0];

			// For example, course number 3 gives the scene name "raceC03".
			commonVariables._loadSceneName = "raceC0" + commonVariables._currentCourseNumber;
			SceneManager.LoadScene("loading");
		}

        if (config._language == 0)
        {
            this._timeRest.text = "レース開始まで..." + this._tRest.ToString("f1");
        }
        else if (config._language == 1)
        {
            this._timeRest.text = "..." + this._tRest.ToString("f1");
        }

        // Each skip request counts once. For example, three racers and three requests make the
        // master send 1.0 s to everyone.
        if (PhotonNetwork.isMasterClient && this._allPlayerNumber <= this._skipReqNumber && !this._skipSendOnce)
        {
            this._skipSendOnce = true;
            this._photonview.RPC("sendTime", PhotonTargets.All, 1.0f);
        }
	}

    [PunRPC]
    public void sendTime(float _rest)
    {
        this._tRest = _rest;
    }

    [PunRPC]
    public void getTime(PhotonMessageInfo info)
    {
        // The master replies only to the asking client, sending its own remaining time.
        this._photonview.RPC("sendTime", info.sender, this._tRest);
    }

    public void player01()
	{
		// Each playerNN handler selects view slot NN. A selection is accepted only when nothing is
		// frozen, no build is running and time remains.
		if (commonVariables._fleezeControl == 0 && !this._isBuilding && this._tRest > 0)
		{
			this._isBuilding = true;
			this._currentViewNum = 1;
			StartCoroutine(this.updateScene());
		}
    }

    public void player02()
    {
		if (commonVariables._fleezeControl == 0 && !this._isBuilding && this._tRest > 0)
		{
			this._isBuilding = true;
			this._currentViewNum = 2;
			StartCoroutine(this.updateScene());
		}
    }

    public void player03()
    {
		if (commonVariables._fleezeControl == 0 && !this._isBuilding && this._tRest > 0)
		{
			this._isBuilding = true;
			this._currentViewNum = 3;
			StartCoroutine(this.updateScene());
		}
    }

    public void player04()
    {
		if (commonVariables._fleezeControl == 0 && !this._isBuilding && this._tRest > 0)
		{
			this._isBuilding = true;
			this._currentViewNum = 4;
			StartCoroutine(this.updateScene());
		}
    }

    public void player05()
    {
		if (commonVariables._fleezeControl == 0 && !this._isBuilding && this._tRest > 0)
		{
			this._isBuilding = true;
			this._currentViewNum = 5;
			StartCoroutine(this.updateScene());
		}
    }

    public void player06()
    {
		if (commonVariables._fleezeControl == 0 && !this._isBuilding && this._tRest > 0)
		{
			this._isBuilding = true;
			this._currentViewNum = 6;
			StartCoroutine(this.updateScene());
		}
    }

    public void sendSkipRequest()
    {
        this._skipBtn.isEnabled = false;
        this._photonview.RPC("sendSkipReq", PhotonTargets.All);
    }

    [PunRPC]
    public void sendSkipReq()
    {
        this._skipReqNumber++;
    }

    private void setPlayerName()
    {
        // Racers fill the first slots. Each remaining slot reads commonVariables._cpuUsing: an
        // empty entry shows a grey "NO ARTIST" using NGUI colour markup, and any other entry shows
        // "AI ARTIST".
        PhotonPlayer[] _racers = System.Array.FindAll(PhotonNetwork.playerList, _p => _p.NickName.Substring(0, 1) != "#");
        for (int i = 0; i < 6; i++)
        {
            if (i < _racers.Length)
            {
                this._playerName[i].text = _racers[i].NickName.Substring(1);
            }
            else
            {
                if (commonVariables._cpuUsing[i] == string.Empty)
                {
                    this._playerName[i].text = "[cccccc]NO ARTIST[-]";
                }
                else
                {
                    this._playerName[i].text = "AI ARTIST";
                }
            }
        }
    }

    private IEnumerator updateScene()
    {
		Debug.Log("#0");
		// The static weapon-pose flag is cleared during the rebuild and set again once it
		// completes.
		myAnimControl._setWpPose = false;
		yield return new WaitForSeconds(0.5f);
		
		int _raceNum = 0;
		
		foreach(PhotonPlayer _obj in PhotonNetwork.playerList)
		{
			if (_obj.NickName.Substring(0, 1) != "#") { _raceNum++; }
		}

		// If the chosen slot has no racer, nothing is copied, and the builders rebuild with their
		// previous codes.
		if (_raceNum >= this._currentViewNum)
		{
			PhotonPlayer _playerInfo = System.Array.FindAll(PhotonNetwork.playerList, _p => _p.NickName.Substring(0, 1) != "#")[this._currentViewNum - 1];
			ExitGames.Client.Photon.Hashtable _hash = _playerInfo.CustomProperties;

			this._title.text = _playerInfo.NickName.Substring(1);

			this._buildMachine[0]._partsCode = (string)_hash["pcm"];
			this._buildMachine[1]._partsCode = (string)_hash["pcs"];
			this._buildLwep[0]._partsCode = (string)_hash["wlm"];
			this._buildLwep[1]._partsCode = (string)_hash["wls"];
			this._buildRwep[0]._partsCode = (string)_hash["wrm"];
			this._buildRwep[1]._partsCode = (string)_hash["wrs"];
            this._buildData[0]._colorCode = (string)_hash["crm"];
            this._buildData[1]._colorCode = (string)_hash["crs"];

            // The last two characters of the parts code set the win pose. For example, a code
            // ending "03" gives pose 3, and a code ending "AL" gives pose 1.
            if (this._buildMachine[0]._partsCode.Substring(this._buildMachine[0]._partsCode.Length - 2) != "AL")
            {
                this._machineStatus[0]._winPose = int.Parse(this._buildMachine[0]._partsCode.Substring(this._buildMachine[0]._partsCode.Length - 2));
                Debug.Log("Main:" + this._machineStatus[0]._winPose);
            }
            else
            {
                this._machineStatus[0]._winPose = 1;
            }

            if (this._buildMachine[1]._partsCode.Substring(this._buildMachine[1]._partsCode.Length - 2) != "AL")
            {
                this._machineStatus[1]._winPose = int.Parse(this._buildMachine[1]._partsCode.Substring(this._buildMachine[1]._partsCode.Length - 2));
                Debug.Log("Sub:" + this._machineStatus[1]._winPose);
            }
            else
            {
                this._machineStatus[1]._winPose = 1;
            }

            this._myAnimControl[0]._forcePoseModeRf = true;
            this._myAnimControl[1]._forcePoseModeRf = true;
            Debug.Log(_hash["crm"]);
		}

		yield return new WaitForSeconds(0.5f);

		// Rebuilds are flagged for both the main and sub machine and their left and right weapons.
		this._buildMachine[0]._rebuildSw = true;
		this._buildLwep[0]._rebuildSw = true;
		this._buildRwep[0]._rebuildSw = true;

		this._buildMachine[1]._rebuildSw = true;
		this._buildLwep[1]._rebuildSw = true;
		this._buildRwep[1]._rebuildSw = true;

		this._baseObj.SetActive(true);
        commonVariables._alwaysRepaintMode = true;
		Debug.Log("#1");

        // The scene waits until _fleezeControl drops to 0, then one more second, before the poses
        // and buttons are restored.
        while (commonVariables._fleezeControl > 0) { yield return null; }
		yield return new WaitForSeconds(1);

        Debug.Log("#2");
		myAnimControl._setWpPose = true;
        commonVariables._alwaysRepaintMode = false;

        // Clearing this flag re-enables the view buttons.
        this._isBuilding = false;
    }

    private IEnumerator getTimeDelay()
    {
        // A non-master client asks the master for its remaining time once, 10 s after the showroom
        // starts.
        yield return new WaitForSeconds(10.0f);
        this._photonview.RPC("getTime", PhotonTargets.MasterClient);
    }

    private IEnumerator countInRoomPlayerNumber()
    {
        while (true)
        {
            int _pn = 0;
            foreach (PhotonPlayer _obj in PhotonNetwork.playerList)
            {
                if(_obj.NickName.Substring(0, 1) != "#") { _pn++; }
            }
            // The racer count is refreshed every second, so players who leave or join change the
            // skip threshold.
            this._allPlayerNumber = _pn;
            yield return new WaitForSeconds(1.0f);
        }
    }
}
