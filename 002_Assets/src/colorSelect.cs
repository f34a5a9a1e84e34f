/*
 * Lets the player edit one of five color slots of the current build's color code with three RGB
 * sliders. The paint buttons choose the slot index from 0 to 4 and disable the chosen button.
 * initPaint loads that slot into the sliders and turns painting on. While painting is on, Update
 * writes the slider values back into the code each frame. saveColor stores the code as the main or
 * sub color and turns painting off. A debug flag replaces the whole code and turns on
 * always-repaint for five seconds so colorChanger instances pick it up.
 */
using UnityEngine;
using System.Collections;

public class colorSelect : MonoBehaviour {

	private int _currentSelectPaintPlace;
	public UIButton[] _paintBtns;
	public UISlider[] _rgbSlider;
	public UILabel _selectColorTitle;

	public string _dbgColorCode;
	public bool _dbgColorChange;

	private string _colorR;
	private string _colorG;
	private string _colorB;

	public machineBuildingData _buildData;

	private bool _enablePaint;
	/// <summary>
	/// Starts at 99, which never matches a slot index, so the first painting frame always loads the
	/// selected slot into the sliders.
	/// </summary>
	private int _placeLog = 99;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (_enablePaint) {
			// Sliders are reloaded only when the slot changes, so they are not overwritten while
			// being dragged.
			if (_placeLog != _currentSelectPaintPlace) {
				_placeLog = _currentSelectPaintPlace;
				string _col = _buildData._colorCode.Substring (_currentSelectPaintPlace * 9, 9);
				_rgbSlider [0].value = float.Parse (_col.Substring (0, 3)) * 0.01f;
				_rgbSlider [1].value = float.Parse (_col.Substring (3, 3)) * 0.01f;
				_rgbSlider [2].value = float.Parse (_col.Substring (6, 3)) * 0.01f;
			}
			// Slider values from 0 to 1 become integers from 0 to 100, zero-padded to three
			// digits. For example, 0.07 becomes "007" and 1.0 becomes "100".
			string _colR = Mathf.RoundToInt (_rgbSlider [0].value * 100).ToString ();
			if (_colR.Length == 1) {
				_colR = "00" + _colR;
			} else if (_colR.Length == 2) {
				_colR = "0" + _colR;
			}
			_colorR = _colR;
			string _colG = Mathf.RoundToInt (_rgbSlider [1].value * 100).ToString ();
			if (_colG.Length == 1) {
				_colG = "00" + _colG;
			} else if (_colG.Length == 2) {
				_colG = "0" + _colG;
			}
			_colorG = _colG;
			string _colB = Mathf.RoundToInt (_rgbSlider [2].value * 100).ToString ();
			if (_colB.Length == 1) {
				_colB = "00" + _colB;
			} else if (_colB.Length == 2) {
				_colB = "0" + _colB;
			}
			_colorB = _colB;
			// The slot is spliced back in place. For slot 2, characters 0–17 are kept, the new 9
			// digits follow, and everything from character 27 on is kept.
			string _code1 = _buildData._colorCode.Substring (0, _currentSelectPaintPlace * 9);
			string _code2 = _buildData._colorCode.Substring (_currentSelectPaintPlace * 9 + 9);
			_buildData._colorCode = _code1 + _colorR + _colorG + _colorB + _code2;
		}

		if (_dbgColorChange) {
			_dbgColorChange = false;
			_buildData._colorCode = _dbgColorCode;
			// Always-repaint makes colorChanger poll the code, so the debug code shows at once.
			// dbgPaintStop turns it back off after five seconds.
			commonVariables._alwaysRepaintMode = true;
			StartCoroutine (dbgPaintStop ());
		}
	}

	IEnumerator dbgPaintStop() {
		yield return new WaitForSeconds (5.0f);
		commonVariables._alwaysRepaintMode = false;
	}

	public void initPaint () {
		string _col = _buildData._colorCode.Substring (_currentSelectPaintPlace * 9, 9);
		_rgbSlider [0].value = float.Parse (_col.Substring (0, 3)) * 0.01f;
		_rgbSlider [1].value = float.Parse (_col.Substring (3, 3)) * 0.01f;
		_rgbSlider [2].value = float.Parse (_col.Substring (6, 3)) * 0.01f;
		_enablePaint = true;
	}

	public void paintMain () {
		_currentSelectPaintPlace = 0;
		_paintBtns [0].isEnabled = false;
		_paintBtns [1].isEnabled = true;
		_paintBtns [2].isEnabled = true;
		_paintBtns [3].isEnabled = true;
		_paintBtns [4].isEnabled = true;
		_selectColorTitle.text = "MAIN COLOR";
		SoundManager.Instance.PlaySE (3);
	}
	public void paintSub () {
		_currentSelectPaintPlace = 1;
		_paintBtns [0].isEnabled = true;
		_paintBtns [1].isEnabled = false;
		_paintBtns [2].isEnabled = true;
		_paintBtns [3].isEnabled = true;
		_paintBtns [4].isEnabled = true;
		_selectColorTitle.text = "SUB COLOR";
		SoundManager.Instance.PlaySE (3);
	}
	public void paintJoint () {
		_currentSelectPaintPlace = 2;
		_paintBtns [0].isEnabled = true;
		_paintBtns [1].isEnabled = true;
		_paintBtns [2].isEnabled = false;
		_paintBtns [3].isEnabled = true;
		_paintBtns [4].isEnabled = true;
		_selectColorTitle.text = "JOINT COLOR";
		SoundManager.Instance.PlaySE (3);
	}
	public void paintAccent () {
		_currentSelectPaintPlace = 3;
		_paintBtns [0].isEnabled = true;
		_paintBtns [1].isEnabled = true;
		_paintBtns [2].isEnabled = true;
		_paintBtns [3].isEnabled = false;
		_paintBtns [4].isEnabled = true;
		_selectColorTitle.text = "ACCENT COLOR";
		SoundManager.Instance.PlaySE (3);
	}
	public void paintLight () {
		_currentSelectPaintPlace = 4;
		_paintBtns [0].isEnabled = true;
		_paintBtns [1].isEnabled = true;
		_paintBtns [2].isEnabled = true;
		_paintBtns [3].isEnabled = true;
		_paintBtns [4].isEnabled = false;
		_selectColorTitle.text = "LIGHT COLOR";
		SoundManager.Instance.PlaySE (3);
	}

	public void saveColor () {
		// The edited code goes to the main or sub machine's saved color, depending on which
		// building is current.
		if (commonVariables._asmCurrentBuildingIsMain) {
			playerParameter._colorMain = _buildData._colorCode;
		} else {
			playerParameter._colorSub = _buildData._colorCode;
		}
		_enablePaint = false;
		SoundManager.Instance.PlaySE (2);
	}
}
