/*
 * Runs a bomb that goes off once: on touching a layer-10 trigger, on crossing y = 0 toward the
 * side it did not start on, or, with _rangeExplode, when a player comes within _radius. Update
 * catches the first trigger and starts explosionProcess. That coroutine pushes and damages players
 * in commonVariables._otherPlayers and objects tagged "breakable", then fades _fireLight.
 * FixedUpdate pulls the bomb toward the plane and, after two seconds, toward the nearest player.
 */
using UnityEngine;
using System.Collections;

public class nonHitBombSystem : MonoBehaviour {
	public float _pow;
	public float _radius;
	private Vector3 _startPos;
	public Vector3 _addVec;
	public bool _gravity;
	public bool _isMine;
	public PhotonPlayer _owner;
	public bool _isGranade;
	public bool _errBst;
	public bool _errDam;
	public bool _errOr;
	public bool _onlyShock;
	public bool _rangeExplode;
	public Rigidbody _myRigid;
	public GameObject _preBomb;
	public GameObject _mainBomb;
	public Light _fireLight;
	public GameObject _ignore;
	public MeshExploder _meshEx;
	public MeshRenderer _meshRenderer;

	public bool _explode;
	private int _state;
	private float _gravityTimer;

	private int _upOrDown = 1;
	public AudioSource _actSound;

	// Use this for initialization
	void Start () {
		_startPos = transform.position;
		_fireLight.intensity = 40f;
		if (_isGranade) {
			_fireLight.range *= _radius;
			_mainBomb.transform.localScale *= _radius;
		}
		// A bomb that starts below y = 0 flips _upOrDown to -1. This mirrors both the detonation
		// test and the pulls, so a bomb starting at y = -3 goes off once y rises above 0.
		if (transform.position.y < 0f) {
			_upOrDown = -1;
			transform.rotation = Quaternion.Inverse(transform.rotation);
		}
		if (_rangeExplode) {
			StartCoroutine(rangeExp());
		}

		if (_actSound != null) {
			_actSound.volume = config._sSEvol * 0.1f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Setting _state to 1 makes this branch run only once. The 6 s delay on Destroy leaves
		// time for the light fade: 0.2 s, then 3 / 0.2 = 15 steps of 0.1 s.
		if ((_explode || transform.position.y * _upOrDown < 0f) && _state == 0) {
			_state = 1;
			if (_myRigid != null) {
				_myRigid.isKinematic = true;
			}
			Destroy(gameObject, 6f);
			if (_actSound != null) {
				_actSound.Play();
			}
			if (_meshEx != null) {
				_meshEx.Explode(transform);
				_meshRenderer.enabled = false;
			}
			StartCoroutine(explosionProcess());
		} else {
			if (_gravity) {
				// _gravityTimer only grows while _gravity is set, so a bomb without gravity never
				// gets the extra forces in FixedUpdate.
				_gravityTimer += Time.deltaTime;
			}
		}
	}

	private GameObject _target;
	private bool _lockOnce;
	void FixedUpdate() {
		if (_myRigid != null) {
			if (_gravityTimer > 2f && _state == 0) {
				// The target is chosen only once, as the nearest non-null player closer than 9999
				// units. It is then followed even if others come closer.
				if (!_lockOnce) {
					_lockOnce = true;
					float _distRecord = 9999f;
					foreach (GameObject tmp in commonVariables._otherPlayers) {
						if (tmp != null) {
							float _dist = Vector3.Distance(this.gameObject.transform.position, tmp.transform.position);
							if (_distRecord > _dist) {
								_target = tmp;
								_distRecord = _dist;
							}
						}
					}
				}
				if (_target != null) {
					Vector3 _vector = (this.gameObject.transform.position - _target.gameObject.transform.position).normalized;
					_myRigid.AddForce(_vector * -40f);
				}
				_myRigid.AddForce(Vector3.up * -10f * _upOrDown);
			} else if (_gravityTimer > 1f && _state == 0) {
				_myRigid.AddForce(Vector3.up * -20f * _upOrDown);
			}
		}
	}

	void OnTriggerEnter(Collider col) {
		if (col.gameObject.layer == 10) {
			_explode = true;
		}
	}

	IEnumerator explosionProcess() {
		if (_mainBomb != null) {
			_mainBomb.SetActive(true);
		}
		if (_preBomb != null) {
			_preBomb.SetActive(false);
		}
		GameObject[] _machines = commonVariables._otherPlayers;
		
		foreach (GameObject tmp in _machines) {
			if (tmp != null && _ignore != tmp) {
				float _dist = Vector3.Distance(tmp.transform.position, transform.position);
				if (_dist <= _radius) {
					Rigidbody _rigid = tmp.GetComponent<Rigidbody>();
					_rigid.AddExplosionForce(_pow * 5f, transform.position, _radius, 0f, ForceMode.Impulse);
					// Damage falls off linearly with distance. With radius 10 and distance 4, _dpr
					// is 0.6, so _pow 50 gives 30 damage.
					float _dpr = 1f - _dist / _radius;
					statusManagement _smng = tmp.GetComponent<statusManagement>();
					if (!_onlyShock) {
						_smng.nonHitDam(Mathf.RoundToInt(_pow * _dpr), _isMine, _owner);
					} else {
						_smng.nonHitDam(10, _isMine, _owner);
					}

					// Error timers are set only on the owner's copy or when offline. They are set
					// only when the timer is zero, so a running timer is not refreshed. With
					// _processingSpeed 150, _errTime is 750 / 150 = 5.
					if (_smng._sender._pv.owner == PhotonNetwork.player || PhotonNetwork.offlineMode) {
						if (_smng._noDamageTimer <= 0f) {
							float _errTime = 750f / _smng._machineStatus._processingSpeed;
							if (_errBst && _smng._errBstTimer == 0f) {
								_smng._errBstTimer = _errTime;
							}
							if (_errDam && _smng._errDamTimer == 0f) {
								_smng._errDamTimer = _errTime;
							}
							if (_errOr && _smng._errOrTimer == 0f) {
								_smng._errOrTimer = _errTime;
							}
						}
					}
					// Waits a frame after each hit so the impulse is applied before the spin is
					// cut to a fifth.
					yield return null;
					_rigid.angularVelocity *= 0.2f;
				}
			}
		}

		GameObject[] _breakable = GameObject.FindGameObjectsWithTag("breakable");
		for (int i = 0; i < _breakable.Length; i++) {
			float _dist = Vector3.Distance(_breakable[i].transform.position, transform.position);
			if (_dist <= _radius) {
				breakableObject bo = _breakable[i].GetComponent<breakableObject>();
				float _dpr = 1f - _dist / _radius;
				bo._currentHealth -= Mathf.RoundToInt(_pow * _dpr);
			}
		}

		yield return new WaitForSeconds(0.2f);
		
		_fireLight.intensity = 3f;
		
		while (true) {
			yield return new WaitForSeconds(0.1f);
			_fireLight.intensity -= 0.2f;
			if (_fireLight.intensity <= 0f) {
				break;
			}
		}
	}

	IEnumerator rangeExp() {
		// After a 10 s arming delay, checks every 0.1 s. It only sets _explode, so Update still
		// does the detonating.
		yield return new WaitForSeconds(10f);
		while (true) {
			GameObject[] _machines = commonVariables._otherPlayers;
			foreach (GameObject tmp in _machines) {
				if (tmp != null && _ignore != tmp) {
					float _dist = Vector3.Distance(tmp.transform.position, transform.position);
					if (_dist <= _radius) {
						_explode = true;
						yield break;
					}
				}
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
}
