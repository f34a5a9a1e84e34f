/*
 * Configures and runs one CPU-controlled machine. initSystem copies the tuning values into
 * autoCruise once _pBrake becomes nonzero, then enables cruise and both weapon controllers.
 * Offline, outside race mode 3, adjustCpuLevel keeps rescaling the cruise level from the local
 * player's rank, and lowers it further when this AI is ahead. jkrSys polls every 0.1 s and, for
 * _isJkr machines, sets the weapon locks from the override state. Update refreshes the distance to
 * the local player every half second and resets health and rank once when race status first
 * reaches 1.
 */
using UnityEngine;
using System.Collections;

public class aiMaster : MonoBehaviour
{
	public int _aiType = 1;
	public autoCruise _autoCruise;
	public autoWeaponControl _awcL;
	public autoWeaponControl _awcR;

	public machineStatus _status;

	public chkPointReceiver _chkRv;

	private float _distTimer = 0;

	public int _aiNum = 0;
	public float _cpuLevel = 0.0f;
    public float _pAccuracy = 0.0f;
    public float _pBstEn = 0.0f;
    public float _pBstPriority = 0.0f;
    public float _pSidebstEn = 0.0f;
    public float _pBrake = 0.0f;
    public bool _pUseOverride = false;
    public int _pAiCharacter = 0;
    public bool _isJkr = false;
    private int _defaultLv = 0;

    private bool _once = false;

	void Start()
	{
        // Offline, initialization starts here. Otherwise it waits for startInitSys or a
        // master-client switch.
        if (PhotonNetwork.offlineMode) { StartCoroutine(this.initSystem());}

        StartCoroutine(this.jkrSys());
    }

	// Update is called once per frame
	void Update()
	{
		if(commonVariables._myPlayer != null)
		{
			// The distance is recomputed only after more than 0.5 s has built up. The timer then
			// resets to zero, so any leftover time is dropped.
			this._distTimer += Time.deltaTime;

			if(this._distTimer > 0.5f)
			{
				this._distTimer = 0;
				this._status._distanceToPlayer = Vector3.Distance(commonVariables._myPlayer.transform.position, this.transform.position);
			}
		}

		if (commonVariables._cv_raceStatus == 1 && !this._once)
		{
			// _once limits the health and rank reset to the first frame on which race status is 1.
			this._once = true;

			if (commonVariables._raceMode == 3)
			{
				// For example, a max health of 250 gives 100 in race mode 3.
				this._status._currentHealth = Mathf.RoundToInt(this._status._maxHealth * 0.4f);
			}
			else
			{
                this._status._currentHealth = this._status._maxHealth;
            }

			this._status._currentRank = 2;
		}
    }

    public void startInitSys()
    {
        StartCoroutine(this.initSystem());
    }

    private IEnumerator initSystem()
    {
        if (PhotonNetwork.offlineMode)
        {
            this._autoCruise._cpuLevel = this._cpuLevel * 0.09f;
        }
        else
        {
            this._autoCruise._cpuLevel = this._cpuLevel * 0.09f;
        }
        
        // _defaultLv is the rounded base level that adjustCpuLevel and online jkrSys scale from.
        // For example, 5.6 rounds to 6.
        this._defaultLv = Mathf.RoundToInt(this._cpuLevel);

        yield return null;
        yield return null;
        // If _pBrake is never set to a nonzero value, this loop never ends, so no tuning is copied
        // and cruise and weapons stay disabled.
        while (this._pBrake == 0.0f) { yield return null; }

        this._autoCruise._pAccuracy = this._pAccuracy;
        this._autoCruise._pBrake = this._pBrake;
        this._autoCruise._pBstEn = this._pBstEn;
        this._autoCruise._pBstPriority = this._pBstPriority;
        this._autoCruise._pSidebstEn = this._pSidebstEn;
        this._autoCruise._pUseOverride = this._pUseOverride;
        this._autoCruise._pAiCharacter = this._pAiCharacter;

        // Cruise and weapons are enabled only after every tuning value has been copied across.
        this._autoCruise.enabled = true;
        this._awcL.enabled = true;
        this._awcR.enabled = true;

        yield return null;

        if (PhotonNetwork.offlineMode && commonVariables._raceMode != 3)
        {
            StartCoroutine(this.adjustCpuLevel());
        }
    }

    private IEnumerator adjustCpuLevel()
    {
        while (true)
        {
            float _rank = commonVariables._currentRank;

            // The order of these two checks matters. Rank 2 becomes 2.6 first, and rank 1 then
            // becomes 2 without being turned into 2.6.
            if (_rank == 2f) { _rank = 2.6f; }
            if (_rank == 1f) { _rank = 2f; }
            // Worked example with _defaultLv 10: player rank 1 gives _bn = (2-3)*10*0.08 = -0.8,
            // so the level is 10.8. Rank 2 gives 10.32, rank 3 gives 10, and rank 6 gives 7.6. The
            // cruise value is that level times 0.09.
            float _bn = (_rank - 3f) * this._defaultLv * 0.08f;

            this._cpuLevel = this._defaultLv - _bn;
            this._autoCruise._cpuLevel = this._cpuLevel * 0.09f;

            bool _downLv = false;
            // The AI counts as ahead when it is rank 1, or rank 2 while the player is not rank 1.
            if (this._status._currentRank == 1 || (this._status._currentRank == 2 && commonVariables._currentRank != 1))
            {
                if (this._chkRv._currentLap == commonVariables._currentLap)
                {
                    if ((this._chkRv._currentPos) >= commonVariables._currentPos + 2)
                    {
                        _downLv = true;
                    }
                }
                else
                {
                    // On a different lap, the AI's position is shifted by a full lap of
                    // checkpoints. For example, with 20 checkpoints, AI position 1 and player
                    // position 18, the sum 21 is at least 20, so the level is lowered.
                    int _posPlus = this._chkRv._currentPos + commonVariables._maxChkPoints;
                    if (_posPlus >= commonVariables._currentPos + 2)
                    {
                        _downLv = true;
                    }
                }
            }
            if (_downLv)
            {
                Debug.Log("#down lv running: " + this.name);
                // This cut applies only until the next pass, because each pass recomputes the
                // level from _defaultLv.
                this._autoCruise._cpuLevel *= 0.8f;
            }

            yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 1.0f));
        }
    }

    private IEnumerator jkrSys()
    {
        while (true)
        {
            if (this._isJkr)
            {
                if (this._status._enabledOverride)
                {
                    if (PhotonNetwork.offlineMode)
                    {
                        // Offline uses a fixed level of 4.1. Online uses 1.3 times the base level.
                        this._autoCruise._cpuLevel = 4.1f;
                    }
                    else
                    {
                        this._autoCruise._cpuLevel = this._defaultLv * 1.3f;
                    }

                    // While override is enabled, the gauge is refilled to 1.0 every 0.1 s tick.
                    this._status._currentOrGage = 1.0f;
                    this._status._jkrEnabled = true;
                    this._status._lockLwep = false;
                    this._status._lockRwep = false;
                }
                else
                {
                    this._status._lockLwep = true;
                    this._status._lockRwep = true;
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        Debug.Log("#SWITCH MASTER");

        // After a master switch, only the client that owns this scene-owned view restarts the AI.
        if (this._status._photonview.isMine && this._status._photonview.isSceneView)
        {
            StartCoroutine(this.initSystem());
            this._autoCruise._enebledAutocruise = true;
        }
    }
}
