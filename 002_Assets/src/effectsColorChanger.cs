/*
 * Tints this object's trail or particle effect with a color read from a machineBuildingData color
 * string on an ancestor. Start, when _currentPlace is not 3, launches a coroutine that waits a
 * second, climbs parents until one is named "allUnits" or "effects", caches that machine's
 * components, parses the color and applies it according to _type. When _currentPlace is 2, Update
 * reapplies the color whenever the string changes.
 */
using UnityEngine;
using System.Collections;
using PigeonCoopToolkit.Effects.Trails;

public class effectsColorChanger : MonoBehaviour {

	private GameObject _rootObj;
	private machineStatus _status;
	private machineBuildingData _buildingData;
	private TrailRenderer _trail;
	private SmoothTrail _sTrail;
	private ParticleSystem _particle;
	private string _lightColorCode;
	private Color _lightColor;
	private string _colorCodeBack;

	/// <summary>
	/// Selects the target: 0 runs the TrailRenderer routine, 1 SmoothTrail and 2 ParticleSystem;
	/// other values apply nothing.
	/// </summary>
	public int _type;

	// Use this for initialization
	void Start () {
		_rootObj = gameObject;
		if (commonVariables._currentPlace != 3) {
			StartCoroutine ("getStatusScript");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (commonVariables._currentPlace == 2) {
			if (_status != null) {
				// Comparing with the cached copy limits parsing and recoloring to frames where the
				// string changed.
				if (_colorCodeBack != _buildingData._colorCode) {
					_colorCodeBack = _buildingData._colorCode;
					_lightColorCode = _buildingData._colorCode.Substring (36, 9);
					// Characters 36 to 44 hold three 3-digit channels scaled by 0.01, so
					// "100050000" gives r 1.0, g 0.5 and b 0.0 with alpha 1.
					_lightColor = new Color (float.Parse (_lightColorCode.Substring (0, 3)) * 0.01f, float.Parse (_lightColorCode.Substring (3, 3)) * 0.01f, float.Parse (_lightColorCode.Substring (6, 3)) * 0.01f);
					if (_type == 0) {
						StartCoroutine ("changeTrailColor");
					} else if (_type == 1) {
						StartCoroutine ("changeStrailColor");
					} else if (_type == 2) {
						StartCoroutine ("changeParticleColor");
					}
				}
			}
		}
	}

	IEnumerator getStatusScript(){

		yield return new WaitForSeconds (1.0f);
		while (true) {
			if (_rootObj.transform.parent.name == "allUnits") {
				_status = _rootObj.transform.parent.transform.parent.GetComponent<machineStatus> ();
				_buildingData = _rootObj.transform.parent.transform.parent.GetComponent<machineBuildingData>();
				// Strings of 30 characters or fewer count as not yet filled, so the loop retries
				// next frame.
				if (_buildingData._colorCode.Length > 30) {
					_colorCodeBack = _buildingData._colorCode;
					_lightColorCode = _buildingData._colorCode.Substring (36, 9);
					_lightColor = new Color (float.Parse (_lightColorCode.Substring (0, 3)) * 0.01f, float.Parse (_lightColorCode.Substring (3, 3)) * 0.01f, float.Parse (_lightColorCode.Substring (6, 3)) * 0.01f);
					break;
				}
				yield return null;
			} else if (_rootObj.transform.parent.name == "effects") {
				// Under "effects", the machine components sit one level higher than under
				// "allUnits".
				_status = _rootObj.transform.parent.transform.parent.transform.parent.GetComponent<machineStatus> ();
				_buildingData = _rootObj.transform.parent.transform.parent.transform.parent.GetComponent<machineBuildingData>();
				_colorCodeBack = _buildingData._colorCode;
				if (_buildingData._colorCode.Length > 30) {
					_lightColorCode = _buildingData._colorCode.Substring (36, 9);
					_lightColor = new Color (float.Parse (_lightColorCode.Substring (0, 3)) * 0.01f, float.Parse (_lightColorCode.Substring (3, 3)) * 0.01f, float.Parse (_lightColorCode.Substring (6, 3)) * 0.01f);
					break;
				}
				yield return null;
			} else {
				// When neither name matches, climb one level and test again next frame.
				_rootObj = _rootObj.transform.parent.gameObject;
				yield return null;
			}
		}
		yield return null;
		if (_type == 0) {
			StartCoroutine ("changeTrailColor");
		} else if (_type == 1) {
			StartCoroutine ("changeStrailColor");
		} else if (_type == 2) {
			StartCoroutine ("changeParticleColor");
		}
	}

	IEnumerator changeTrailColor () {
		yield break;
	}

	IEnumerator changeStrailColor () {
		_sTrail = GetComponent<SmoothTrail> ();
		_sTrail.TrailData.SimpleColorOverLifeStart = _lightColor;
		// The end color keeps the hue at alpha 0, so the trail fades out over its lifetime.
		_sTrail.TrailData.SimpleColorOverLifeEnd = new Color (_lightColor.r, _lightColor.g, _lightColor.b, 0.0f);
		yield break;
	}

	IEnumerator changeParticleColor () {
		_particle = GetComponent<ParticleSystem> ();
		ParticleSystem.MainModule main = _particle.main;
		main.startColor = new ParticleSystem.MinMaxGradient (_lightColor);
		yield break;
	}
}
