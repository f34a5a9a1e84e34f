/*
 * Keeps one networked machine's health, energy, animation flags, turret rotation and blade keys in
 * step across Photon clients, and receives remote calls for race ranking, weapon fire, assists and
 * damage. On the owning client, Update copies values from machineStatus into the sync fields and
 * OnPhotonSerializeView writes them out. On remote copies, the stream fills those fields and
 * Update pushes them back into machineStatus. Once race status reaches 4, the Photon view
 * components are unhooked and destroyed over two frames.
 */
using UnityEngine;
using System.Collections;

public class photonSender : MonoBehaviour {

    public PhotonView _pv;
    public PhotonTransformView _ptv;
    public PhotonView _pv2;
    public PhotonAnimatorView _pav;
    public Rigidbody _myRigid;

    public machineStatus _status;

    //sync properties
    int _health;
    float _energy;

    public weaponSystem _wepL;
    public weaponSystem _wepR;

    public statusManagement _sManage;

    public assistSystem[] _assist = new assistSystem[3];    //0:mine,1:time limit, 2:obeject

    public myAnimControl _animCtrl;

    public Transform _turnTransform;

    public chkPointReceiver _chkPtRcv;

    /// <summary>
    /// Guards Update so deletePhoton is started once, not every frame while race status stays at 4.
    /// </summary>
    bool _once;

    void Start () 
    {
        //if offline
        if(commonVariables._currentPlace != 1)
        {
            // Destroy is deferred to the end of the frame, so the assignments below still run on
            // this instance.
            Destroy(this);
        }

        // Remote copies push this 100 into machineStatus until the first stream packet replaces
        // it.
        _health = 100;

        _once = false;
    }

    // Update is called once per frame
    void Update () 
    {
        if(commonVariables._cv_raceStatus == 4)
        {
            if(!_once)
            {
                _once = true;
                StartCoroutine(deletePhoton());
            }
        }
        else
        {
            // The owner publishes its own values and hands the rigidbody velocity, with zero turn
            // speed, to the transform view.
            if (_pv.isMine)
            {
                _health = _status._currentHealth;
                _energy = _status._currentEnergy;
                _ptv.SetSynchronizedValues(_myRigid.velocity, 0);
            }
            else
            {
                // Runs every frame, so any local change to health or energy on a remote copy is
                // overwritten by the owner's last sent value.
                _status._currentHealth = _health;
                _status._currentEnergy = _energy;
            }
        }
    }

    /// <summary>
    /// Observed slots are cleared first, then the views they pointed to are destroyed a frame
    /// later, and the PhotonViews a frame after that. _pv needs at least two observed slots and
    /// _pv2 at least one, or the indexing throws.
    /// </summary>
    IEnumerator deletePhoton()
    {
        _pv.ObservedComponents[0] = null;
        _pv.ObservedComponents[1] = null;
        _pv2.ObservedComponents[0] = null;

        yield return null;

        Destroy(_ptv);
        Destroy(_pav);

        yield return null;

        Destroy(_pv);
        Destroy(_pv2);
    }
    
    [PunRPC]
    public void syncCurrentRank(int _num, int _pos, float _time, int _lap)
    {
        // _timePlayer is indexed by player number and position, so this stores the time reached at
        // that position and mirrors position and lap into the checkpoint receiver.
        commonVariables._timePlayer[_num, _pos] = _time;
        commonVariables._lapPlayer[_num] = _lap;
        _chkPtRcv._currentPos = _pos;
        _chkPtRcv._currentLap = _lap;
    }

    [PunRPC]
    public void syncFinalTime(int _num, float _time)
    {
        // Column 0 holds the final time; the other columns are per-position times.
        commonVariables._timePlayer[_num, 0] = _time;
        commonVariables._cv_raceStatus = 3;
    }

    [PunRPC]
    public void rankDataRefresh(int _num)
    {
        // Starts at 1 so the final time in column 0 is kept; with 5 columns, columns 1 to 4 are
        // zeroed.
        for(int i=1; i < commonVariables._timePlayer.GetLength(1); i++)
        {
            commonVariables._timePlayer[_num, i] = 0;
        }
        Debug.Log("#rank data refresh");
    }

    [PunRPC]
    public void fireWepL(bool _isCPU, Vector3 _vel, string _targetID, string _eCode)
    {
        _wepL.fireBulletSync(_isCPU, _vel, _targetID, _eCode);
    }

    [PunRPC]
    public void fireWepR(bool _isCPU, Vector3 _vel, string _targetID, string _eCode)
    {
        _wepR.fireBulletSync(_isCPU, _vel, _targetID, _eCode);
    }

    [PunRPC]
    public void syncAssist(Vector3 _start, Vector3 _vec, string _name, float _pow, bool _addIgnore, PhotonMessageInfo info)
    {
        // The prefab is loaded by resource name; the owner recorded below is the player who sent
        // this call.
        GameObject _assist =Instantiate(Resources.Load(_name), _start, Quaternion.identity) as GameObject;
        nonHitBombSystem _n = _assist.GetComponent<nonHitBombSystem>();
        _n._pow = _pow;
        _n._owner = info.sender;

        if(_addIgnore)
        {
            // When asked, the spawned object is told to ignore this machine's own status object.
            _n._ignore = _status.gameObject;
        }

        // VelocityChange adds _vec directly to the velocity, ignoring the body's mass.
        _assist.GetComponent<Rigidbody>().AddForce(_vec, ForceMode.VelocityChange);
    }

    [PunRPC]
    public void syncAssistLaser(int _num)
    {
        _assist[_num].syncSGC();
    }

    [PunRPC]
    public void syncReverseShift(bool isMain)
    {
        _sManage.syncShift(isMain);
    }

    [PunRPC]
    public void sendDamage(int dam, Vector3 vec, float weight, PhotonMessageInfo info)
    {
        // Values are only stored here; statusManagement is left to apply the damage and shock.
        _sManage._damageValue = dam;
        _sManage._shockVec = vec;
        _sManage._shockWeight = weight;
    }

    [PunRPC]
    public void sendDamageCPU(int dam, Vector3 vec, float weight, PhotonMessageInfo info)
    {
        _sManage._damageValue = dam;
        _sManage._shockVec = vec;
        _sManage._shockWeight = weight;
    }

    [PunRPC]
    public void sendHit()
    {
        commonVariables._uiHit = true;
    }

    [PunRPC]
    public void sendDam()
    {
        commonVariables._uiDam = true;
    }

    //serialize
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // Fifteen values are written, and the read branch must take them in the same order and
        // with the same types, or the casts fail or fields swap.
        if(stream.isWriting)
        {
            stream.SendNext(_health);
            stream.SendNext(_energy);
            stream.SendNext(_animCtrl.syncAnimCode);
            stream.SendNext(_turnTransform.localRotation);
            stream.SendNext(_wepL._bladeChkKey);
            stream.SendNext(_wepR._bladeChkKey);

            //anim sync
            stream.SendNext(_status._animBrake);
            stream.SendNext(_status._animBst);
            stream.SendNext(_status._animFireL);
            stream.SendNext(_status._animFireR);
            stream.SendNext(_status._animKamaeL);
            stream.SendNext(_status._animKamaeR);
            stream.SendNext(_status._animOr);
            stream.SendNext(_status._animReloadL);
            stream.SendNext(_status._animReloadR);
        }
        else
        {
            _health = (int)stream.ReceiveNext();
            _energy = (float)stream.ReceiveNext();
            _animCtrl.syncAnimCode = (string)stream.ReceiveNext();
            _turnTransform.localRotation = (Quaternion)stream.ReceiveNext();
            _wepL._bladeChkKey = (bool)stream.ReceiveNext();
            _wepR._bladeChkKey = (bool)stream.ReceiveNext();

            _status._animBrake = (bool)stream.ReceiveNext();
            _status._animBst = (bool)stream.ReceiveNext();
            _status._animFireL = (bool)stream.ReceiveNext();
            _status._animFireR = (bool)stream.ReceiveNext();
            _status._animKamaeL = (bool)stream.ReceiveNext();
            _status._animKamaeR = (bool)stream.ReceiveNext();
            _status._animOr = (bool)stream.ReceiveNext();
            _status._animReloadL = (bool)stream.ReceiveNext();
            _status._animReloadR = (bool)stream.ReceiveNext();
        }
    }
}
