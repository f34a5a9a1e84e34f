/*
 * Drives distortion, speed-line, flash and motion-blur effects from the two flag characters of the
 * synced animation code. The first character drives the radial effect, and the second drives a
 * left or right side burst. Both use the config blur mode, where 1 means the MotionBlur component
 * and 2 means the Amplify one. The local machine also toggles its override effect objects.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;
using UnityStandardAssets.ImageEffects;

public class distortionControler : MonoBehaviour {

	public ParticleSystem _1stDist;
	public ParticleSystem _2ndDist;
	public ParticleSystem _leftDist;
	public ParticleSystem _rightDist;
	public ParticleSystem _spdLeftParticle;
	public ParticleSystem _spdRightParticle;
	public ParticleSystem _spdFrontParticle;
	public myAnimControl _animSc;
	public GameObject[] _orEffects = new GameObject[2];
	private float _delayTimer;	//起動時に発生しないように遅延


	private bool _isEnable;	//放射状メインフラグ
	private bool _isEnable2;	//左右フラグ
	public AmplifyMotionEffect myMblr;
	public MotionBlur myMblr2;
	private bool _blurEnable;
	private float _blurTimer;
	public bool _isMine;


	void Start()
	{
		_isEnable = false;
		_isEnable2 = false;
		_blurTimer = 0;
		_delayTimer = 0;
		_blurEnable = false;
	}

	void Update()
	{
		// An empty code leaves both effect states and their timers unchanged.
		if(_animSc.syncAnimCode.Length > 0) {
			if(_animSc.syncAnimCode.Substring(0, 1) == "1") {
				if(!_isEnable) {
					_delayTimer += Time.deltaTime;
					if(_delayTimer > 0.1f) {
						_isEnable = true;
						_delayTimer = 0;
						_1stDist.Emit(1);
						_2ndDist.enableEmission = true;
						// Only the local machine flashes the camera; other machines emit front
						// speed lines only at base quality 2.
						if(_isMine) {
							camFlash._flashSw = true;
							_spdFrontParticle.Emit(200);
						}
						else if(config._gBaseQuality == 2) {
							_spdFrontParticle.Emit(200);
						}

						//モーションブラー
						if(config._gMotionBlur == 1) {
							myMblr2.blurAmount = 0.65f;
						}
						else if(config._gMotionBlur == 2) {
							myMblr.MotionScale = 14;
						}
					}
				}
			}
			else {
				// Leaving state 1 stops the second distortion and restores the resting blur of 0.2
				// or 6.
				if(_isEnable) {
					_isEnable = false;
					_2ndDist.enableEmission = false;

					//モーションブラー
					if(config._gMotionBlur == 1) {
						myMblr2.blurAmount = 0.2f;
					}
					else if(config._gMotionBlur == 2) {
						myMblr.MotionScale = 6;
					}
				}
			}

			// Code 1 fires the left distortion with the right-side speed lines, and code 2 does
			// the opposite. _isEnable2 holds until the character changes, so each burst fires
			// once.
			if(_animSc.syncAnimCode.Substring(1, 1) == "1") {
				if(!_isEnable2) {
					_leftDist.Emit(1);
					_blurEnable = true;
					_isEnable2 = true;
					if(_isMine) {
						camFlash._flashSw = true;
						_spdRightParticle.Emit(300);
					}
					else if(config._gBaseQuality == 2) {
						_spdRightParticle.Emit(300);
					}
				}
			}
			else if(_animSc.syncAnimCode.Substring(1, 1) == "2") {
				if(!_isEnable2) {
					_rightDist.Emit(1);
					_blurEnable = true;
					_isEnable2 = true;
					if(_isMine) {
						camFlash._flashSw = true;
						_spdLeftParticle.Emit(300);
					}
					else if(config._gBaseQuality == 2) {
						_spdLeftParticle.Emit(300);
					}
				}
			}
			else {
				_isEnable2 = false;
			}
		}

		//モーションブラー横移動用
		if(_blurEnable) {
			// The side blur forces the strongest values every frame for 0.25 s, then restores the
			// resting values even if the radial effect is still on.
			if(config._gMotionBlur == 1) {
				myMblr2.blurAmount = 0.75f;
			}
			else if(config._gMotionBlur == 2) {
				myMblr.MotionScale = 16;
			}
			_blurTimer += Time.deltaTime;
			if(_blurTimer > 0.25f) {
				_blurTimer = 0;
				_blurEnable = false;

				//モーションブラー
				if(config._gMotionBlur == 1) {
					myMblr2.blurAmount = 0.2f;
				}
				else if(config._gMotionBlur == 2) {
					myMblr.MotionScale = 6;
				}
			}
		}


		//オーバーライド演出
		if(_isMine) {
			// The override visuals show only for the local machine and hide at race status 4.
			if(commonVariables._enabledOverride && commonVariables._cv_raceStatus != 4) {
				_orEffects[0].SetActive(true);
				_orEffects[1].SetActive(true);
			}
			else {
				_orEffects[0].SetActive(false);
				_orEffects[1].SetActive(false);
			}
		}
	}
}
