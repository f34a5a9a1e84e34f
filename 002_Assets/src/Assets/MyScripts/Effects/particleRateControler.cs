/*
 * Sets the particle emission rates by race phase: off at start, fixed while waiting, by rigidbody
 * speed while racing, and fixed finish values at status 4.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class particleRateControler : MonoBehaviour {

	public ParticleSystem[] _particles;
	public float[] _rates;
	public Rigidbody _myRigid;	//プレイヤーのみ
	private float _velocity;
	private float _timer;
	public float _damage;	//被弾用

	void Start()
	{
		for(int i=0; i<_particles.Length; i++) {
			_particles[i].emissionRate = 0;
		}
	}

	void Update()
	{
		if(commonVariables._cv_raceStatus == 1) {
			if(commonVariables._raceStartUIstate >= 2) {
				if(_timer > 3.5f) {
					// Waiting rates act as if speed were 50, e.g. a base of 10 gives
					// 50*10*0.005+10 = 12.5; index 5 stays off.
					for(int i=1; i<_particles.Length; i++) {
						if(i != 5) {
							_particles[i].emissionRate = 50 * _rates[i] * 0.005f + _rates[i];
						}
						else {
							_particles[i].emissionRate = 0;
						}
					}
				}
				else {
					_timer += Time.deltaTime;
				}
			}
		}
		else if(commonVariables._cv_raceStatus == 2) {
			//エフェクト数をプレイヤーの速さによって調整
			_velocity = _myRigid.velocity.magnitude;
			for(int i=1; i<_particles.Length; i++) {
				if(i != 5) {
					_particles[i].emissionRate = _velocity * _rates[i] * 0.005f + _rates[i];
				}
				else {
					_particles[i].emissionRate = _velocity * _rates[i] * 0.005f;
				}
			}


			//被弾用
			if(_damage < 0) {
				_damage = 0;
				_particles[0].emissionRate = 0;
			}
			else if(_damage > 0) {
				_particles[0].emissionRate = _damage * 0.02f;
				_damage -= Time.deltaTime * _damage * 10;
			}
		}
		else if(commonVariables._cv_raceStatus == 4) {
			_particles[1].gameObject.SetActive(true);
			_particles[2].gameObject.SetActive(true);
			_particles[0].emissionRate = 0;
			_particles[1].emissionRate = 20;
			_particles[2].emissionRate = 30;
			_particles[3].emissionRate = 80;
			_particles[4].emissionRate = 0;
			_particles[5].emissionRate = 0;
		}
	}
}
