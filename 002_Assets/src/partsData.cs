/*
 * Per-part settings edited in the Unity inspector: attachment connectors, behaviour flags, preview
 * and collision objects, description text, price, and stat groups for machine parts and weapons.
 * The companion partial file reads _isEmitter, _includeFirePoint, _miscObj, _hitCol and _outlines
 * at runtime.
 */
using UnityEngine;

public partial class partsData : MonoBehaviour {

	public Transform[] _connectors;

	//emit系パーツは備付け武器のマウスあて処理に使用
	public bool _isSmall;
	public bool _isEmitter;
	public bool _includeFirePoint;

	public GameObject _miscObj;

	//プレビュー時のポリゴン系OBJ
	public GameObject[] _outlines;


	/// <summary>
	/// Shown or hidden every frame to follow commonVariables._partsCollisionEnable.
	/// </summary>
	public GameObject _hitCol;

	public GameObject _trail;
	public bool _cgChk;

	//マシンパーツのタイプ
	public int _selfHierarchy;

	//アストレイ・ジャックレイ使用可能かどうか
	public bool _isUsableAst;
	public bool _isJkr;


////////////////////////////////

	[Header("###パーツ説明###")]
	public string _partName;
	/// <summary>
	/// Each detail text gets a five-line edit box in the inspector.
	/// </summary>
	[Multiline(5)]
	public string _partDetailJP;
	[Multiline(5)]
	public string _partDetailEn;
	[Multiline(5)]
	public string _partsDetailCt;
	[Multiline(5)]
	public string _partsDetailCs;
	[Multiline(5)]
	public string _partsDetailKr;
	public int _partPrice;

////////////////////////////////

	[Header("###パーツパラメータ###")]
	[Range(-4,10f)]
	public int _armor;
	/// <summary>
	/// Range here only shapes the inspector slider; it does not clamp values assigned from code,
	/// and on int fields the float bounds act as whole-number limits.
	/// </summary>
	[Range(0,20f)]
	public int _energyCapcity;
	[Range(0,20f)]
	public int _generation;
	[Range(0,20f)]
	public int _processing;
	[Range(0,20f)]
	public int _lockRange;
	[Range(0,10f)]
	public int _maxSpeed;
	[Range(0,10f)]
	public int _maxWeight;
	[Range(0,10f)]
	public int _corneringForce;
	[Range(0,10f)]
	public int _bstForce;
	[Range(0,10f)]
	public int _sbstForce;
	[Range(0,10f)]
	public int _absorbEnergy;
	[Range(0,10f)]
	public int _extraAbility;
	[Range(0,20f)]
	public float _etc;

////////////////////////////////

	[Header("###ウェポンパラメータ###")]
	[Range(-10,20f)]
	public int _wArmor;

	[Range(-250,250)]
	public int _wCapacity;
	[Range(-250,250)]
	public int _wCooling;
	[Range(-250,250)]
	public int _wGeneration;
	[Range(-250,250)]
	public int _wEtc;

	public int _wUsage;
	public int _wHeat;
	public float _wPow;
	public float _wSpd;
	public float _wBulletWeight;
	public float _wBulletSize;
	public float _wHeatCoe;
	public float _wTime;

	[Range(-40,500)]
	public int _wAddPow;
	[Range(-40,500)]
	public int _wAddSpd;
	[Range(-40,500)]
	public int _wAddWeight;
	[Range(-40,500)]
	public int _wAddTime;

	/// <summary>
	/// A 0 to 1 range on an int field makes these inspector sliders plain on/off values.
	/// </summary>
	[Range(0,1f)]
	public int _wHomingHalf;
	[Range(0,1f)]
	public int _wHomingFull;

	[Range(0,3f)]
	public int _wType;
	public int _wExtraAbility;


	public float _sumbSize = 0.2f;

}
