/*
 * Drives one fired bullet. Start resolves its target and measures ground clearance. initBullet
 * arms it, and until then none of the timed or steering logic runs. FixedUpdate then steers it and
 * resets its speed each physics step, and Update switches its collider on after a delay.
 * OnDestroy, reached by timeout or by a ground hit, spawns the explosion. _wepType selects
 * behaviour: type 1 eases toward a height and type 2 keeps its own physics velocity.
 */
using UnityEngine;

public class bulletSystem : MonoBehaviour {
	public Rigidbody _myRigid;
	public Object _bombEffectObj;
	public TrailRenderer _trail;
	public int _wepType;
	public bool _myBullet;
	public int _wepPow;
	public float _deathTime;
	public GameObject _targetObj;
	public bool _wepLockonable;
	public bool _wepHomingable;
	public float _startSpd;
	public Vector3 _startVec;
	public float _mass;
	public bool _isGrenade;
	public bool _errBst;
	public bool _errDam;
	public bool _errOr;

	private bool _initFinished;

	private float _adjustTimer;
	private float _homingTime;
	private Vector3 _targetPos;
	private bool _sendDam;
	private GameObject _hitObj;
	private bool _collisionEnableOnce;
	public GameObject _myCollision;
	public bool _noVanishGnd;
	public bool _worldFitRotation;
	private float _massTmp;
	public Vector3 _currentVel;
	private bool _finishedHoming;
	public LayerMask _mask;
	private float _startHeight;
	private float diff;
	private Vector3 _startPos;
	public Vector3 _trpLockPos;
	public Transform _parentTransform;
	public string _networkTargetID;
	public bool _unLocalBullet;
	public PhotonPlayer _owner;
	public AudioSource _sound;

	private Vector3[] _velocityRecords = new Vector3[5];

	// Use this for initialization
	void Start () {
		RaycastHit hit;
		// The ground distance at spawn is the reference for diff in FixedUpdate; it stays 0 if
		// nothing on _mask lies within 100 units below.
		if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.down), out hit, 100f, _mask.value)) {
			_startHeight = hit.distance;
		}
		// Remote bullets carry their target as an object name and look it up here.
		if (_unLocalBullet && _networkTargetID != string.Empty) {
			_targetObj = GameObject.Find(_networkTargetID);
		}

		// Non-breakable targets are aimed at through their child "lockTarget" rather than their
		// root.
		if (_targetObj != null && _targetObj.tag != "breakable") {
			_targetObj = _targetObj.transform.FindChild("lockTarget").gameObject;
		}
		_startPos = transform.position;

		if (_sound != null) {
			// The setting is scaled by 0.1, so a setting of 7 gives a volume of 0.7.
			_sound.volume = config._sSEvol * 0.1f;
		}
	}

	// Update is called once per frame
	void Update () {
		if (_initFinished) {
			_adjustTimer += Time.deltaTime;


			// The collision object is enabled once, after 0.05 s, or 0.4 s for type 1.
			float adTim = 0.05f;
			if (_wepType == 1)
				adTim = 0.4f;
			if (_adjustTimer > adTim && !_collisionEnableOnce) {
				_collisionEnableOnce = true;
				if (_myCollision != null) {
					_myCollision.SetActive(true);
				}
			} else if (_adjustTimer > 0.8f && _wepType != 2) {
				name = "BLT_anonymous";
			}
		}


		// Following the parent overrides any movement from physics this frame.
		if (_parentTransform != null) {
			transform.position = _parentTransform.position;
			transform.rotation = _parentTransform.rotation;
		}
		if (_wepType == 1 && _adjustTimer > 0.2f) {
			// The factor 8 * deltaTime moves y about 13% of the gap per frame at 60 fps, leaving x
			// and z alone.
			float y = Mathf.Lerp(transform.position.y, _trpLockPos.y, 8f * Time.deltaTime);
			transform.position = new Vector3(transform.position.x, y, transform.position.z);
		}
	}

	void FixedUpdate() {
		if (_initFinished) {
			if (!_finishedHoming && _targetObj != null) {
				// Lock-on bullets snap to face the target until within 25 units. Homing bullets
				// turn gradually and never stop homing. Other bullets snap to the target only
				// until 0.25 s have passed.
				if (_wepLockonable) {
					transform.rotation = Quaternion.LookRotation(_targetObj.transform.position - transform.position);
					float dis = Vector3.Distance(transform.position, _targetObj.transform.position);
					if (dis < 25f) {
						_finishedHoming = true;
					}
				} else if (_wepHomingable) {
					transform.rotation = Quaternion.Lerp(transform.rotation,
					                                     Quaternion.LookRotation(_targetObj.transform.position - transform.position), 0.8f * Time.deltaTime);
				} else {
					transform.rotation = Quaternion.LookRotation(_targetObj.transform.position - transform.position);
					if (_adjustTimer > 0.25f) {
						_finishedHoming = true;
					}
				}
				if (_wepType != 2) {
					// Zeroing the velocity and then adding a velocity change of
					// _startVec.magnitude keeps the speed constant along the current facing, so
					// any turn takes effect at once.
					_myRigid.velocity = Vector3.zero;
					_myRigid.AddRelativeForce(Vector3.forward * _startVec.magnitude, ForceMode.VelocityChange);
				}
			} else if (_wepType != 2) {
				_myRigid.velocity = Vector3.zero;
				_myRigid.AddRelativeForce(Vector3.forward * _startVec.magnitude, ForceMode.VelocityChange);
			}
		}



		if (_wepType == 0 && _targetObj == null) {
			RaycastHit hit;
			if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.down), out hit, 100f, _mask.value)) {

				// This is the change in clearance since spawn: 3 at start and 5 now gives 2.
				diff = hit.distance - _startHeight;
			} else {
				diff = 0f;
			}
		}
	}

	public void initBullet() {
		// The timed destroy also triggers OnDestroy, so an expired bullet still explodes.
		Destroy(gameObject, _deathTime);
		if (_wepHomingable && _trail != null) {
			// Homing bullets keep trails four times as long.
			_trail.time *= 4f;
		}
		if (_worldFitRotation) {
			transform.rotation = Quaternion.identity;
		}
		_massTmp = _mass;
		_initFinished = true;
	}

	void OnCollisionEnter(Collision col) {
		// Only contacts with layer 10 count, and only type 0 bullets are destroyed by them.
		if (col.gameObject.layer == 10 && !_noVanishGnd) {
			if (_wepType == 0) {
				Destroy(gameObject);
			}
		}
	}

	void OnDestroy() {
		// Without _bombEffectObj no explosion spawns, even for grenades, which load their own
		// prefab.
		if (_bombEffectObj != null) {
			GameObject obj;
			if (_isGrenade) {
				obj = Instantiate(Resources.Load("models/bullets/grenade_bomb"), transform.position, 
				                         Quaternion.identity)as GameObject;
				nonHitBombSystem bs = obj.GetComponent<nonHitBombSystem>();
				bs._pow = _wepPow;
				// The radius follows the x scale: at scale 0.5, a grenade gets 4 and a normal bomb
				// gets 5.
				bs._radius = transform.localScale.x * 8f;
				bs._errBst = _errBst;
				bs._errDam = _errDam;
				bs._errOr = _errOr;
				bs._isGranade = true;
				bs._owner = _owner;
			} else {
				obj = Instantiate(_bombEffectObj, transform.position, 
				                         Quaternion.identity)as GameObject;
				bombSystem bs = obj.GetComponent<bombSystem>();
				// The force is the mass at arming times 0.01, so a mass of 200 gives 2.
				bs._bombForce = _massTmp * 0.01f;
				bs._bombRadius = transform.localScale.x * 10f;
				if (_wepType == 2) {
					bs._parentTransform = _parentTransform;
				}
			}
		}
	}
}
