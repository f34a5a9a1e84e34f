/*
 * Recolors this object's mesh materials from a machine's color code, a string of five 9-digit
 * slots read as 3-digit R, G and B values divided by 100. getStatusScript runs first. It finds the
 * machineStatus and machineBuildingData, from globals at place 3 or later and otherwise by
 * climbing the hierarchy. It then caches the renderer's materials and starts initColor. Update
 * reruns initColor when the shared status raises _colorRefreshSw, or at random 0.3–1.0 s intervals
 * in always-repaint mode. initColor can start lightEmittion, which fades the color5 material in
 * from black at race start.
 */
using UnityEngine;
using System.Collections;

public class colorChanger : MonoBehaviour {

	public bool _skining;
	public GameObject _rootObj;
	private machineStatus _status;
	private machineBuildingData _buildingData;
	private SkinnedMeshRenderer _renderer;
	private MeshRenderer _renderer2;
	private Material[] _defaultMaterials;
	/// <summary>
	/// Slot k of these arrays colors materials whose name contains "color(k+1)", so index 4 is the
	/// color5 (emissive) slot.
	/// </summary>
	private float[] _colorCodeR = new float[5];
	private float[] _colorCodeG = new float[5];
	private float[] _colorCodeB = new float[5];
	private int _chkMode;
	private string _colorcodeLog;
	private bool _refreshColorOnce;
	private float _refreshTimer;
	public static bool _spLoadmode;
	private float _alwaysRepaintDelay;
	private bool _emitOnce;

	public bool _brighter;

	// Use this for initialization
	void Start () {
		if (_rootObj == null) {
			_rootObj = gameObject;
		}
		StartCoroutine ("getStatusScript");
		// The random delay staggers always-repaint refreshes so instances do not all repaint on
		// the same frame.
		_alwaysRepaintDelay = Random.Range (0.3f, 1.0f);
	}
	
	// Update is called once per frame
	void Update () {

		if (commonVariables._currentPlace <= 3) {

			if (_status != null) {
				// _refreshColorOnce stops a new initColor from starting each frame while the
				// shared switch stays raised; initColor clears it again.
				if (!_refreshColorOnce) {
					if (_status._colorRefreshSw) {
						_refreshColorOnce = true;
						StartCoroutine ("initColor");
					}
				}
			}

			if (commonVariables._alwaysRepaintMode) {
				if (_buildingData != null) {
					_refreshTimer += Time.deltaTime;
					if (_refreshTimer > _alwaysRepaintDelay) {
						_refreshTimer = 0.0f;
						_alwaysRepaintDelay = Random.Range (0.3f, 1.0f);
						StartCoroutine ("initColor");
					}
				}
			}
		}
	}

	IEnumerator getStatusScript(){

		while (true) {
			// Below place 3 the loop moves _rootObj up one parent per frame until its parent is
			// "allUnits" (machine is two levels up) or it is itself "breakObjects" (machine is
			// three levels up).
			if (commonVariables._currentPlace >= 3) {
				_status = commonVariables._machineStatus;
				_buildingData = commonVariables._buildingData;
				break;
			} else {
				if (_rootObj.transform.parent.name == "allUnits") {
					_status = _rootObj.transform.parent.transform.parent.GetComponent<machineStatus>();
					_buildingData = _rootObj.transform.parent.transform.parent.GetComponent<machineBuildingData>();
					break;
				} else if (_rootObj.name == "breakObjects") {
					_status = _rootObj.transform.parent.transform.parent.transform.parent.GetComponent<machineStatus>();
					_buildingData = _rootObj.transform.parent.transform.parent.transform.parent.GetComponent<machineBuildingData>();
					break;
				} else {
					_rootObj = _rootObj.transform.parent.gameObject;
				}
			}
			yield return null;
		}
		if (_skining) {
			_renderer = GetComponent<SkinnedMeshRenderer>();
			_defaultMaterials = _renderer.materials;
		} else {
			_renderer2 = GetComponent<MeshRenderer> ();
			_defaultMaterials = _renderer2.materials;
		}
		yield return null;
		StartCoroutine ("initColor");
	}

	IEnumerator initColor() {

		// If the code matches the last logged code, both refresh flags are cleared and nothing is
		// repainted.
		if (_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		// Slot i starts at character i*9, so the code needs at least 45 characters. For example,
		// "100050000" gives R=1.0, G=0.5, B=0.0.
		for (int i = 0; i < 5; i++) {
			_colorCodeR [i] = float.Parse (_buildingData._colorCode.Substring (i * 9, 3)) / 100;
			_colorCodeG [i] = float.Parse (_buildingData._colorCode.Substring (i * 9 + 3, 3)) / 100;
			_colorCodeB [i] = float.Parse (_buildingData._colorCode.Substring (i * 9 + 6, 3)) / 100;
		}
		// Name matching is checked in order color1 to color5, and the first match wins. Yielding
		// once per material spreads a repaint over several frames.
		for (int colorNum = 0; colorNum < _defaultMaterials.Length; colorNum++) {
			if (_defaultMaterials[colorNum].name.IndexOf ("color1") >= 0) {
				_defaultMaterials [colorNum].color = new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0]);
			} else if (_defaultMaterials[colorNum].name.IndexOf ("color2") >= 0) {
				_defaultMaterials [colorNum].color = new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1]);
			} else if (_defaultMaterials[colorNum].name.IndexOf ("color3") >= 0) {
				_defaultMaterials [colorNum].color = new Color (_colorCodeR [2], _colorCodeG [2], _colorCodeB [2]);
			} else if (_defaultMaterials[colorNum].name.IndexOf ("color4") >= 0) {
				_defaultMaterials [colorNum].color = new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]);
			} else if (_defaultMaterials[colorNum].name.IndexOf ("color5") >= 0) {
				_defaultMaterials [colorNum].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
				if (_brighter) {
					// Emission is the color5 color scaled up. For example, a channel of 0.5
					// becomes 0.9 when brighter and 0.6 otherwise.
					_defaultMaterials [colorNum].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));
				} else {
					_defaultMaterials [colorNum].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));
				}
			}
			yield return null;
		}

		// Edits go to the cached array, and assigning it back makes the renderer use the recolored
		// materials.
		if (_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}

		// The light fade runs only at place 1, for machine number 0, outside debug race mode, and
		// before race status 2.
		if (commonVariables._currentPlace == 1) {
			if (_status._myNumber == 0 && !config._debugRaceMode) {
				if (commonVariables._cv_raceStatus < 2) {
					StartCoroutine ("lightEmittion");
				}
			}
		}

		if (commonVariables._alwaysRepaintMode == false) {
			// The shared switch stays set for one second after painting. Clearing both flags then
			// allows a later switch to trigger a new repaint.
			yield return new WaitForSeconds (1.0f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}

	IEnumerator lightEmittion () {
		if (_emitOnce) {
			yield break;
		}
		_emitOnce = true;
		int _col5num = -1;
		// The last material whose name contains color5 is the one faded.
		for (int i = 0; i < _defaultMaterials.Length; i++) {
			if (_defaultMaterials [i].name.IndexOf ("color5") >= 0) {
				_col5num = i;
			}
		}
		if (_col5num == -1) {
			yield break;
		}

		Color _c = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
		float _lightCoe = 1.2f;
		if (_brighter) {
			_lightCoe = 1.8f;
		}
		Color _ec = new Color (_colorCodeR [4] * _lightCoe, _colorCodeG [4] * _lightCoe, _colorCodeB [4] * _lightCoe);

		yield return null;

		// The light starts fully black until the race start sequence reaches UI state 2, plus 3.3
		// s.
		_defaultMaterials[_col5num].SetColor ("_EmissionColor", Color.black);
		_defaultMaterials [_col5num].SetColor ("_Color", Color.black);
		if (_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}

		while (true) {
			if (commonVariables._cv_raceStatus == 1) {
				if (commonVariables._raceStartUIstate >= 2) {
					yield return new WaitForSeconds (3.3f);
					break;
				}
				yield return null;
			}
			yield return null;
		}
		float _le = 0.0f;
		while (true) {
			Color _c2 = new Color (_c.r * _le, _c.g * _le, _c.b * _le);
			Color _ec2 = new Color (_ec.r * _le, _ec.g * _le, _ec.b * _le);
			_defaultMaterials [_col5num].SetColor ("_Color", _c2);
			_defaultMaterials [_col5num].SetColor ("_EmissionColor", _ec2);
			if (_skining) {
				_renderer.materials = _defaultMaterials;
			} else {
				_renderer2.materials = _defaultMaterials;
			}
			// The brightness factor rises by 0.7 per second, so the fade takes about 1.4 s.
			_le += Time.deltaTime * 0.7f;
			if (_le >= 1.0f) {
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Switches every material to a translucent Fade setup at alpha 0.8: SrcAlpha/OneMinusSrcAlpha
	/// blending, depth writes off, and alpha-blend keyword only.
	/// </summary>
	IEnumerator initFadeColor() {
		if (_skining) {
			_renderer = GetComponent<SkinnedMeshRenderer>();
			_defaultMaterials = _renderer.materials;
		} else {
			_renderer2 = GetComponent<MeshRenderer> ();
			_defaultMaterials = _renderer2.materials;
		}
		for (int colorNum = 0; colorNum < _defaultMaterials.Length; colorNum++) {
			Color _col = _defaultMaterials [colorNum].color;
			_defaultMaterials [colorNum].color = new Color (_col.r, _col.g, _col.b, 0.8f);
			_defaultMaterials [colorNum].SetFloat ("_Mode", 2);
			_defaultMaterials [colorNum].SetInt ("_SrcBlend", 5);
			_defaultMaterials [colorNum].SetInt ("_DstBlend", 10);
			_defaultMaterials [colorNum].SetInt ("_ZWrite", 0);
			_defaultMaterials [colorNum].DisableKeyword("_ALPHATEST_ON");
			_defaultMaterials [colorNum].EnableKeyword("_ALPHABLEND_ON");
			_defaultMaterials [colorNum].DisableKeyword("_ALPHAPREMULTIPLY_ON");

			yield return null;
		}

		if (_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}
	}
}
