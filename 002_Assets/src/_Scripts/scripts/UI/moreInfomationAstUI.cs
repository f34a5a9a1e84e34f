/*
 * Shows the locked target's shield, energy and override gauges and three error indicators.
 * OnEnable reads the components from commonVariables._lockTarget once and sets the bars to their
 * values at once, so a later change of lock target shows only after the object is re-enabled.
 * Update then eases the bars toward the current values each frame. With _breakableObj set, only
 * the shield bar is used, driven directly from a breakableObject.
 */
using UnityEngine;

public class moreInfomationAstUI : MonoBehaviour {
	public UISprite _shield;
	public UISprite _energy;
	public UISprite _override;
	public TweenAlpha _orTw;
	public GameObject _errBst;
	public GameObject _errDam;
	public GameObject _errOr;

	private machineStatus _status;
	private statusManagement _sManage;

	public bool _breakableObj;
	private breakableObject _bo;

	// Update is called once per frame
	void Update () {
		if (_status != null) {
			// The float casts force real division; 30 of 120 health gives 0.25.
			float tmp = (float)_status._currentHealth / (float)_status._maxHealth;
			// A lerp factor of 0.5 * deltaTime closes only a small share of the gap per frame,
			// about 0.8% at 60 fps, so the bar eases rather than jumps.
			_shield.fillAmount = Mathf.Lerp(_shield.fillAmount, tmp, 0.5f * Time.deltaTime);

			float tmp1 = _status._currentEnergy / _status._maxEnergy;
			_energy.fillAmount = Mathf.Lerp(_energy.fillAmount, tmp1, 0.5f * Time.deltaTime);

			// The override gauge is read on a 0 to 100 scale; 40 gives 0.4.
			float tmp2 = _status._currentOrGage / 100f;
			_override.fillAmount = Mathf.Lerp(_override.fillAmount, tmp2, 0.5f * Time.deltaTime);

			if (_status._enabledOverride) {
				_orTw.enabled = true;
			} else {
				// Turning the tween off leaves alpha wherever it stopped, so it is reset to fully
				// opaque.
				_orTw.enabled = false;
				_override.alpha = 1f;
			}

			// Each error marker stays visible only while its timer in statusManagement is above
			// zero.
			if (_sManage._errBstTimer > 0f) {
				_errBst.SetActive(true);
			} else {
				_errBst.SetActive(false);
			}
			if (_sManage._errDamTimer > 0f) {
				_errDam.SetActive(true);
			} else {
				_errDam.SetActive(false);
			}
			if (_sManage._errOrTimer > 0f) {
				_errOr.SetActive(true);
			} else {
				_errOr.SetActive(false);
			}
		}
		if (_bo != null) {
			// The breakable shield is set directly each frame, with no easing.
			_shield.fillAmount = (float)_bo._currentHealth / (float)_bo._maxHealth;
		}
	}

	void OnEnable() {
		if (!_breakableObj) {
			_status = commonVariables._lockTarget.GetComponent<machineStatus>();
			_sManage = commonVariables._lockTarget.GetComponent<statusManagement>();
			if (_status != null) {
				// Setting the starting values here means the Update lerp begins from the target's
				// real state, not from the previous target's bars.
				_shield.fillAmount = (float)_status._currentHealth / (float)_status._maxHealth;
				_energy.fillAmount = _status._currentEnergy / _status._maxEnergy;
				_override.fillAmount = _status._currentOrGage / 100f;
				
				_orTw.enabled = false;
				_override.alpha = 1f;
			}
		} else {
			_bo = commonVariables._lockTarget.GetComponent<breakableObject>();
			_shield.fillAmount = (float)_bo._currentHealth / (float)_bo._maxHealth;
		}
	}
}
