/*
 * Plays a staged break effect when the watched machine's health reaches zero during the race
 * (status 2), and tints the break particles from the machine's color code. Update starts the
 * breakEffects coroutine once per break. It recomputes colors only when the nine-character color
 * slice changes. The coroutine starts the particle layers on successive frames and ends with the
 * mesh explosion.
 */
using UnityEngine;
using System.Collections;

public class breakExplosion : MonoBehaviour {

	public MeshExploder _meshExploder;
	public ParticleSystem _breakParticle;
	public ParticleSystem _breakParticle2;
	public ParticleSystem _breakParticle3;
	public ParticleSystem _breakParticleOthers;
	public machineStatus _status;
	public machineBuildingData _buildData;
	public bool _isMine;
	private string _colorCodeLog;
	private bool _once;

	//colors
	public Color _redColorDeep;
	public Color _redColorLight;
	public Color _greenColorDeep;
	public Color _greenColorLight;
	public Color _blueColorDeep;
	public Color _blueColorLight;
	public Color _yellowColorDeep;
	public Color _yellowColorLight;
	public Color _purpleColorDeep;
	public Color _purpleColorLight;
	public Color _greyColorDeep;
	public Color _greyColorLight;


	void Start()
	{

	}

	void Update()
	{
		if(commonVariables._cv_raceStatus == 2) {
			if(config._gBreakEffects) {
				// _once latches a break so the coroutine starts only once; it clears only when
				// health rises above zero again, so a machine that recovers can break again.
				// Breaks are skipped while _enabledOverride is set.
				if(_status._currentHealth <= 0 && !_status._enabledOverride && !_once){
					_once = true;
					StartCoroutine("breakEffects");
				}
				else if(_status._currentHealth > 0 && _once) {
					_once = false;
				}
			}

			// On the first frame the cached slice is null, so colors are always computed once.
			if(_colorCodeLog != _buildData._colorCode.Substring(36, 9)) {
				_colorCodeLog = _buildData._colorCode.Substring(36, 9);
				changeParticleColor();
			}
		}
	}

	private void changeParticleColor()
	{
		Color col = Color.black;
		Color lightCol = Color.black;
		string a = _buildData._colorCode.Substring(36, 9);
		int r3 = int.Parse(a.Substring(0, 3));
		int g3 = int.Parse(a.Substring(3, 3));
		int b3 = int.Parse(a.Substring(6, 3));

		// The slice holds three three-digit channels. A pure hue needs one channel to beat both
		// others by more than 15, e.g. 200,100,090 gives red. Otherwise 150,150,100 gives 286 >
		// 200 and picks yellow, and near-equal channels fall through to grey.
		if(r3-15 > g3 && r3-15 > b3) {
			col = _redColorDeep;
			lightCol = _redColorLight;
		}
		else if(g3-15 > r3 && g3-15 > b3) {
			col = _greenColorDeep;
			lightCol = _greenColorLight;
		}
		else if(b3-15 > r3 && b3-15 > g3) {
			col = _blueColorDeep;
			lightCol = _blueColorLight;
		}
		else if(r3+g3-14 > 2*b3) {
			col = _yellowColorDeep;
			lightCol = _yellowColorLight;
		}
		else if(r3+b3-14 > 2*g3) {
			col = _purpleColorDeep;
			lightCol = _purpleColorLight;
		}
		else if(b3+g3-14 > 2*r3) {
			col = _greenColorDeep;
			lightCol = _greenColorLight;
		}
		else {
			col = _greyColorDeep;
			lightCol = _greyColorLight;
		}

		var mainBreak2 = _breakParticle2.main;
		mainBreak2.startColor = new ParticleSystem.MinMaxGradient(col, lightCol);
		var mainBreak3 = _breakParticle3.main;
		// The third layer picks between white and the light tone, not the deep one.
		mainBreak3.startColor = new ParticleSystem.MinMaxGradient(Color.white, lightCol);
		var mainBreakOthers = _breakParticleOthers.main;
		mainBreakOthers.startColor = new ParticleSystem.MinMaxGradient(col, lightCol);
	}

	private IEnumerator breakEffects()
	{
		_breakParticle.Play();
		yield return null;
		yield return null;
		if(_isMine) {
			_breakParticle2.Play();
		}
		else {
			_breakParticleOthers.Play();
		}

		yield return null;
		if(_isMine) {
			_breakParticle2.Play();
		}
		else {
			_breakParticleOthers.Play();
		}

		yield return null;
		_breakParticle3.Play();

		yield return null;
		_meshExploder.Explode(null);
		yield break;
	}
}
