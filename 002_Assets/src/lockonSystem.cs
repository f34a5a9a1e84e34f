/*
 * Picks a lock-on target for one machine and builds up a lock progress value while race status is
 * 2 or 3. Every 0.25 s it merges the shared other-players list with objects tagged "breakable". It
 * keeps the nearest living one that is in lock-on range and inside a cone ahead, and also notes
 * one in a matching cone behind. A new target is published only when the next scan picks it again,
 * so the lock is empty for one scan whenever the target changes. Player machines publish through
 * commonVariables, AI machines through their own machineStatus.
 */
using UnityEngine;

public class lockonSystem : MonoBehaviour
{
	float _timer; // ターゲット判定用タイマー（秒数）
	float _lockTimer; // ターゲットロック用タイマー（秒数）
	GameObject _target; // ロックオンターゲット用
	GameObject _targetTmp; // ロックオンターゲット用（一時格納）
	GameObject _targetB; // ロックオンターゲット用（後方）
	public bool _isMine; // 自機がプレイヤーが操作するものならtrue
	public machineStatus _machineStatus;
	public GameObject[] _allMachines; // 画面上の全てのマシン

	public float _targetRange; // ターゲット距離

	public aiMaster _aiMaster; // AIマシンの場合、AIマスターの参照

	// Use this for initialization
	void Start ()
	{
		// A random start between 0 and 0.3 staggers the first scan. A start above 0.25 scans on
		// the very first frame.
		_timer = Random.Range(0f, 0.3f);
		_lockTimer = 0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3)
		{
			_timer += Time.deltaTime;

			// The target search runs once every 0.25 s. The lock-progress code below runs every
			// frame.
			if(_timer > 0.25f)
			{
				_timer = 0f;
				_target = null;
				_targetB = null;
				// Holds the distance of the currently accepted target. It is only compared once
				// _target has been set.
				float targetRange = 0f;
				GameObject[] allOpponents;
				GameObject[] otherOpponents;
				otherOpponents = GameObject.FindGameObjectsWithTag ("breakable");
				// Players are placed first and breakables after them. Null entries and this
				// machine itself are skipped inside the loop.
				allOpponents = new GameObject[commonVariables._otherPlayers.Length + otherOpponents.Length];
				commonVariables._otherPlayers.CopyTo(allOpponents, 0);
				otherOpponents.CopyTo(allOpponents, commonVariables._otherPlayers.Length);
				
				foreach (GameObject otherPlayer in allOpponents)
				{
					if (otherPlayer != gameObject && otherPlayer != null)
					{
						int oPlHealth;
						if(otherPlayer.GetComponent<machineStatus>() != null)
						{
							oPlHealth = otherPlayer.GetComponent<machineStatus>()._currentHealth;
						}
						else
						{
							oPlHealth = otherPlayer.GetComponent<breakableObject>()._currentHealth;
						}
						if(oPlHealth > 0)
						{
							float temp_Range = Vector3.Distance (otherPlayer.transform.position, transform.position);
							
							// Only a candidate nearer than the accepted one is tested further, so
							// after the loop _target is the nearest one that passes every check.
							if(_target == null || temp_Range < targetRange)
							{
								// The player's range comes from playerParameter. An AI machine
								// uses the range on its own machineStatus.
								float lockonRange = playerParameter._lockonRange;
								if(!_isMine)
								{
									lockonRange = _machineStatus._lockonRange;
								}
								if(temp_Range <= lockonRange)
								{
									Vector3 relativeDirection = otherPlayer.transform.position - transform.position;
									Vector3 tRight = transform.TransformDirection(Vector3.right);
									Vector3 tBehind;
									// While the machine is turned around, the "ahead" cone points
									// along its local back direction.
									if(!_machineStatus._isTurned)
									{
										tBehind = transform.TransformDirection(Vector3.forward);
									}
									else
									{
										tBehind = transform.TransformDirection(-Vector3.forward);
									}
									
									// Lateral limit: |ang| < 0.6 keeps targets within about 37° of
									// straight ahead or behind. A target 30° to the right gives
									// 0.5 and passes; one at 45° gives about 0.71 and fails.
									float ang = Vector3.Dot(tRight, relativeDirection.normalized);
									float angB = Vector3.Dot(tBehind, relativeDirection.normalized);
									if(Mathf.Abs(ang) < 0.6f && angB > 0)
									{
										// Stored from -1 to 1, with positive values to the right.
										_machineStatus._lockonAngle = ang;
										_target = otherPlayer;
										targetRange = temp_Range;
									}
									
									// The rear check always uses the true back direction and
									// reuses ang. While turned, the ahead and rear checks
									// therefore match.
									tBehind = transform.TransformDirection(-Vector3.forward);
									angB = Vector3.Dot(tBehind, relativeDirection.normalized);
									if(Mathf.Abs(ang) < 0.6f && angB > 0)
									{
										_targetB = otherPlayer;
									}
								}
							}
						}
					}
				}
				
				if(_isMine)
				{
					if(_target == null)
					{
						commonVariables._lockTarget = null;
						_targetTmp = null;
					}
					else
					{
						// Confirmation step: if scan 1 picks A, only _targetTmp becomes A and the
						// lock stays null. If scan 2 picks A again, A is locked.
						if(_targetTmp == _target)
						{
							commonVariables._lockTarget = _targetTmp;
						}
						else if(_targetTmp != _target)
						{
							commonVariables._lockTarget = null;
							_targetTmp = _target;
						}
					}
					// The machine's status mirrors the shared lock target, including the null set
					// during confirmation.
					_machineStatus._lockTarget = commonVariables._lockTarget;
					_machineStatus._lockTargetBehind = _targetB;
				}
				else
				{
					if(_target == null)
					{
						_machineStatus._lockTarget = null;
						_targetTmp = null;
					}
					else
					{
						if(_targetTmp == _target)
						{
							_machineStatus._lockTarget = _targetTmp;
						}
						else if(_targetTmp != _target)
						{
							_machineStatus._lockTarget = null;
							_targetTmp = _target;
						}
					}
					_machineStatus._lockTargetBehind = _targetB;
				}
			}

			if(_isMine)
			{
				if(commonVariables._lockTarget != null)
				{
					// Progress grows at processingSpeed per second, doubled during override. At
					// 120 it reaches the cap of 100 in about 0.83 s, which is progress 1.0.
					if(!_machineStatus._enabledOverride)
					_lockTimer += Time.deltaTime * playerParameter._processingSpeed;
					else
					_lockTimer += Time.deltaTime * playerParameter._processingSpeed * 2;

					if(_lockTimer > 100f)
					{
						_lockTimer = 100f;
					}
					commonVariables._lockProgress = _lockTimer * 0.01f;
					_machineStatus._lockProgress = commonVariables._lockProgress;
				}
				else
				{
					_lockTimer = 0f;
					commonVariables._lockProgress = 0;
					_machineStatus._lockProgress = commonVariables._lockProgress;
				}
			}
			else
			{
				// These two lines give 0.5 + 0.05 × cpuLevel. Level 0 gives 0.5, level 10 gives
				// 1.0 and level 20 gives 1.5.
				float aiLvlCoe = _aiMaster._cpuLevel*0.1f-1f;
				aiLvlCoe = aiLvlCoe*0.5f+1;
				if(_machineStatus._lockTarget != null)
				{
					if(!_machineStatus._enabledOverride)
					_lockTimer += Time.deltaTime * _machineStatus._processingSpeed * aiLvlCoe;
					else
					_lockTimer += Time.deltaTime * _machineStatus._processingSpeed * 2 * aiLvlCoe;
					
					if(_lockTimer > 100f)
					{
						_lockTimer = 100f;
					}
					_machineStatus._lockProgress = _lockTimer * 0.01f;
				}
				else
				{
					_lockTimer = 0f;
					_machineStatus._lockProgress = 0;
				}
			}
		}
	}
}
