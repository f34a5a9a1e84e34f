using UnityEngine;

/// <summary>
/// Per-machine runtime state: specs, live gauges, input and animation flags, and main/sub snapshots
/// of the tunable specs.
/// </summary>
public class machineStatus : MonoBehaviour
{
	public float _maxWeight = 12000f; // 最大重量(kg)
	public float _currentWeight = 10000f; // 重量(kg) - 自重のみ（武器は含まない）
	public float _wepLweight = 1500f; // left武器の重量(kg)
	public float _wepRweight = 1500f; // right武器の重量(kg)
	public int _maxHealthSub; // サブMachine時、メインMachineの元々のHP
	public int _maxHealth = 20000; // 最大耐久力
	public int _currentHealth = 18000; // 現在 耐久力
	public float _maxEnergy = 500f; // 最大 Energy容量
	public float _currentEnergy; // 現在 Energy容量
	public float _defaultGenerator = 100f; // Generator（回復力）
	public float _boostForce = 1000f; // BOOST Force
	public float _sideBoostForce = 1000f; // SideBOOST Force
	public float _corneringForce = 500f; // Cornering Force
	public float _maxSpeed = 150f; // 最高速度(default=150)
	public float _thrust; // 推力(kN) スペックとして表示せずはいけない数値
	public float _processingSpeed = 120f; // 演算処理速度（default=120）
	public float _lockonRange = 370f; // ロックオンレンジ(default=370)
	public float _currentOrGage; // オーバーライドゲージ
	public int _currentRank = 1;
	public int[] _astRemaining = new int[2];
	public int[] _astRemainingSub = new int[2]; // サブMachine時、メインMachineのアストレイゲージ
	public bool[] _currentlyUsingAst = new bool[3]; // Astrayが使用中
	public float _currentVelocity;
	public bool _isTurned; // 継続時、反対方向の向きにしているか
	public bool _isTurnStart; // 反転開始時なら1弾だけtrue
	public float _brakingCoe = 1; // ブレーキの効きに対する係数
	public bool _enabledOverride; // オーバーライド発動中
	public float _sbstLR; // サイドBOOST左右視認用（-1が左、1が右）
	public float _xAxis;
	public float _yAxis;
	public float _xAxisDelay; // X軸スティック値ディレイ用
	public float _xAxis2Delay; // カメラ用X軸の値
	public float _yAxisDelay; // Y軸スティック値ディレイ用
	public bool _enabledBst; // ブースト発動中
	public bool _enabledSbst; // サイドブースト発動中
	public GameObject _lockTarget; // 現在ロックオンしている対象
	public float _lockProgress; // HUD_Scannerが一気に変わらないように誘導線で調整する変数 + 攻撃中判定用
	public float _lockonAngle; // ロックオン対象の角度（左右で-1〜1）
	public GameObject _lockTargetBehind; // 現在ロックオンしている対象が後方にいるか
	public float _lockTargetRange; // ロックオンしている対象との距離
	public float _standbyTimerL; // 射撃後リロードするための待ち時間（左用）
	public float _standbyTimerR; // 射撃後リロードするための待ち時間（右用）
	public float _distanceToPlayer; // プレイヤーとの距離
	public int _winPose; // 勝利ポーズ
	public bool _isShifting; // ロックオン中で射撃後武器が移動中か
	public bool _currentyAutoDrive; // オートドライブ中か
	public float _absorbEnergy; // 被弾時に発生する熱エネルギー
	public int _errBst; // ブースト関連不調のステップ
	public int _errDam; // ダメージ関連不調のステップ
	public int _errOr; //Over Ride関連不調のステップ
	public bool _jkrEnabled; // Jakuer発動中
	public int _myNumber; // ゴールタイム取得状況
	public bool _colorRefreshSw; // 色の再反映
	public float[] _rsParamBackupMain; // メインマシンの各パラメータ
	public float[] _rsParamBackupSub; // サブマシンの各パラメータ
	public bool _animBst; // ブースト噴射状態（アニメーション用）
	public bool _animReloadL; // 移動開始状態（アニメーション用）
	public bool _animReloadR; // 移動開始状態（アニメーション用）
	public bool _animFireL; // 射撃状態（アニメーション用）
	public bool _animFireR; // 射撃状態（アニメーション用）
	public bool _animKamaeL; // 射撃中状態（アニメーション用）
	public bool _animKamaeR; // 射撃中状態（アニメーション用）
	public bool _animOr; // オーバーライド状態（アニメーション用）
	public bool _animBrake; // ブレーキ状態（アニメーション用）
	public bool _animJkr; // じゃくれ状態（アニメーション用）
	public myAnimControl _myAnim; // アニメーション用メインスクリプト
	public bool _lockBst; // テンパイが終了するまでBSTを使用しない
	public bool _lockRwep; // Rweponがテンパイ中なのでLweponを使用しない
	public bool _lockLwep;
	public int _isBldAtk; // ブル撃ち状態（=本来なら0.5秒遅延分の秒数にあたるAIがWeapon2連射のフレーム前に敵の方向を向けるようにするための変数）
	public aiMaster _aiMaster;
	public PhotonView _photonview;

	// Use this for initialization
	public void statusLoader ()
	{
		// Runs as the initializer and fills health to the current _maxHealth. This overrides the
		// 18000 set above, so call it after any change to _maxHealth.
		_currentHealth = _maxHealth;
	}

	// 各プレイ内での数値反映時に使うパラメータのみバックアップ
	public void setStatusBackup(bool isMain)
	{
		// isMain picks which snapshot to fill. Restoring must use the same flag, or the other
		// machine's values are applied.
		if(isMain)
		{
			// Each call allocates a new array, so a second call replaces the earlier main snapshot
			// instead of merging with it. The slot order 0–16 is a contract with getBackupStatus,
			// and any added or moved field must change both methods.
			_rsParamBackupMain = new float[17];
			_rsParamBackupMain[0] = _maxWeight; // 最大重量(kg)
			_rsParamBackupMain[1] = _currentWeight; // 重量(kg)
			_rsParamBackupMain[2] = _wepLweight; // left武器の重量(kg)
			_rsParamBackupMain[3] = _wepRweight; // right武器の重量(kg)
			
			_rsParamBackupMain[4] = _maxHealth; // 最大耐久力
			_rsParamBackupMain[5] = _maxEnergy; // 最大 Energy容量
			// Saved here but never read back by getBackupStatus.
			_rsParamBackupMain[6] = _currentEnergy; // 現在 Energy容量
			_rsParamBackupMain[7] = _defaultGenerator; // Generator（回復力）
			_rsParamBackupMain[8] = _boostForce; // BOOST Force
			_rsParamBackupMain[9] = _sideBoostForce; // SideBOOST Force
			_rsParamBackupMain[10] = _corneringForce; // Cornering Force
			_rsParamBackupMain[11] = _maxSpeed; // 最高速度
			_rsParamBackupMain[12] = _processingSpeed; // 演算処理速度
			_rsParamBackupMain[13] = _lockonRange; // ロックオンレンジ
			_rsParamBackupMain[14] = _absorbEnergy; // 被弾時に発生する熱エネルギー
			_rsParamBackupMain[15] = _brakingCoe; // ブレーキの効きに対する係数
			_rsParamBackupMain[16] = _thrust; // 推力(kN)
		}
		else
		{
			// Same 17-slot layout as the main snapshot. Main and sub keep separate arrays, so
			// saving one never overwrites the other.
			_rsParamBackupSub = new float[17];
			_rsParamBackupSub[0] = _maxWeight; // 最大重量(kg)
			_rsParamBackupSub[1] = _currentWeight; // 重量(kg)
			_rsParamBackupSub[2] = _wepLweight; // left武器の重量(kg)
			_rsParamBackupSub[3] = _wepRweight; // right武器の重量(kg)
			
			_rsParamBackupSub[4] = _maxHealth; // 最大耐久力
			_rsParamBackupSub[5] = _maxEnergy; // 最大 Energy容量
			_rsParamBackupSub[6] = _currentEnergy; // 現在 Energy容量
			_rsParamBackupSub[7] = _defaultGenerator; // Generator（回復力）
			_rsParamBackupSub[8] = _boostForce; // BOOST Force
			_rsParamBackupSub[9] = _sideBoostForce; // SideBOOST Force
			_rsParamBackupSub[10] = _corneringForce; // Cornering Force
			_rsParamBackupSub[11] = _maxSpeed; // 最高速度
			_rsParamBackupSub[12] = _processingSpeed; // 演算処理速度
			_rsParamBackupSub[13] = _lockonRange; // ロックオンレンジ
			_rsParamBackupSub[14] = _absorbEnergy; // 被弾時に発生する熱エネルギー
			_rsParamBackupSub[15] = _brakingCoe; // ブレーキの効きに対する係数
			_rsParamBackupSub[16] = _thrust; // 推力(kN)
		}
	}

	/// <summary>
	/// Copies a snapshot back into the live fields. The array for isMain must already hold 17
	/// entries, so call setStatusBackup(isMain) first. Otherwise the read of index 0 throws.
	/// Current health, rank, gauges and flags are not part of the snapshot, so they keep their live
	/// values.
	/// </summary>
	public void getBackupStatus(bool isMain)
	{
		if(isMain)
		{
			_maxWeight = _rsParamBackupMain[0]; // 最大重量(kg)
			_currentWeight = _rsParamBackupMain[1]; // 重量(kg)
			_wepLweight = _rsParamBackupMain[2]; // left武器の重量(kg)
			_wepRweight = _rsParamBackupMain[3]; // right武器の重量(kg)
			
			// Health is stored as float and rounded back. For example 20000 comes back as 20000.
			// Whole numbers stay exact only up to 16777216.
			_maxHealth = Mathf.RoundToInt(_rsParamBackupMain[4]); // 最大耐久力
			_maxEnergy = _rsParamBackupMain[5]; // 最大 Energy容量
			// Slot 6 (current energy) is skipped on purpose by this code, so _currentEnergy is
			// left as it is and is not rolled back.
			_defaultGenerator = _rsParamBackupMain[7]; // Generator（回復力）
			_boostForce = _rsParamBackupMain[8]; // BOOST Force
			_sideBoostForce = _rsParamBackupMain[9]; // SideBOOST Force
			_corneringForce = _rsParamBackupMain[10]; // Cornering Force
			_maxSpeed = _rsParamBackupMain[11]; // 最高速度
			_processingSpeed = _rsParamBackupMain[12]; // 演算処理速度
			_lockonRange = _rsParamBackupMain[13]; // ロックオンレンジ
			_absorbEnergy = _rsParamBackupMain[14]; // 被弾時に発生する熱エネルギー
			_brakingCoe = _rsParamBackupMain[15]; // ブレーキの効きに対する係数
			_thrust = _rsParamBackupMain[16]; // 推力(kN)
		}
		else
		{
			_maxWeight = _rsParamBackupSub[0]; // 最大重量(kg)
			_currentWeight = _rsParamBackupSub[1]; // 重量(kg)
			_wepLweight = _rsParamBackupSub[2]; // left武器の重量(kg)
			_wepRweight = _rsParamBackupSub[3]; // right武器の重量(kg)
			
			_maxHealth = Mathf.RoundToInt(_rsParamBackupSub[4]); // 最大耐久力
			_maxEnergy = _rsParamBackupSub[5]; // 最大 Energy容量
			_defaultGenerator = _rsParamBackupSub[7]; // Generator（回復力）
			_boostForce = _rsParamBackupSub[8]; // BOOST Force
			_sideBoostForce = _rsParamBackupSub[9]; // SideBOOST Force
			_corneringForce = _rsParamBackupSub[10]; // Cornering Force
			_maxSpeed = _rsParamBackupSub[11]; // 最高速度
			_processingSpeed = _rsParamBackupSub[12]; // 演算処理速度
			_lockonRange = _rsParamBackupSub[13]; // ロックオンレンジ
			_absorbEnergy = _rsParamBackupSub[14]; // 被弾時に発生する熱エネルギー
			_brakingCoe = _rsParamBackupSub[15]; // ブレーキの効きに対する係数
			_thrust = _rsParamBackupSub[16]; // 推力(kN)
		}
	}
}
