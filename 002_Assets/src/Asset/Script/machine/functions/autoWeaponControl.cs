/*
 * Each frame, decides whether this machine's weapon should fire by setting the weapon system's
 * _requetFire flag from the weapon type, lock-on state, aim angle and energy. It only does this
 * when offline or when the machine's Photon view is owned locally; otherwise the flag is cleared.
 * In the delayed branches the aiming condition must hold continuously for longer than
 * _wepFireDelay before firing is requested, and losing the condition clears the request and resets
 * _delayTimer.
 */
using UnityEngine;

public class autoWeaponControl : MonoBehaviour {

	public machineStatus _machineStatus;
	public weaponSystem _weaponSystem;

	public bool _isPlayerAutoFire;

	public float _wepAccuracy=50.0f;
	public float _wepFireDelay;
	float _delayTimer;

	// Update is called once per frame
	void Update () {
		if(PhotonNetwork.offlineMode == true || (PhotonNetwork.offlineMode == false && _machineStatus._photonview.isMine)){
			if(!_weaponSystem._isLeft){
				// Delay is fire heat divided by cooling, halved: heat 3 with cooling 1 gives 1.5,
				// which is then capped to 1.0. When _isLeft is true the previous delay is kept.
				_wepFireDelay=_weaponSystem._wepFireHeat/_weaponSystem._wepCooling/2;

				//もし連射時間が1秒超えるようであれば1秒にする
				if(_wepFireDelay>1.0f){
					_wepFireDelay=1.0f;
				}
			}
			
			// Lock-on type 0 needs full lock and an angle within 0.6 - accuracy*0.006, which is
			// 0.3 at the default accuracy of 50 and 0 at 100.
			if(_weaponSystem._wepType==0 && _weaponSystem._wepLockonable){
				//ミサイル
				//視野内にロックオンが出来ていたら
				if(_machineStatus._lockTarget != null && _machineStatus._lockProgress>=1.0f){
					//照準内なら発射
					if( 0.6f - (_wepAccuracy * 0.006f) >= Mathf.Abs(_machineStatus._lockonAngle)){
						_delayTimer+=Time.deltaTime;
						//待機期間を設けて発射
						if(_delayTimer>_wepFireDelay){
							// The timer is not reset after firing, so the request stays true for
							// as long as the target stays in the cone.
							_weaponSystem._requetFire=true;
						}
					}else{
						_weaponSystem._requetFire=false;
						_delayTimer=0;
					}
				}else{
					_weaponSystem._requetFire=false;
					_delayTimer=0;
				}
			}else if(_weaponSystem._wepType==0 && _weaponSystem._wepHomingable){
				// Homing type 0 uses a fixed 0.48 angle window instead of the accuracy-based one.
				if(_machineStatus._lockTarget != null && _machineStatus._lockProgress >= 1.0f){
					//照準内なら発射
					if( 0.48f >= Mathf.Abs(_machineStatus._lockonAngle)){
						_delayTimer+=Time.deltaTime;
						//待機期間を設けて発射
						if(_delayTimer>_wepFireDelay){
							_weaponSystem._requetFire=true;
						}
					}else{
						_weaponSystem._requetFire=false;
						_delayTimer=0;
					}
				}else{
					_weaponSystem._requetFire=false;
					_delayTimer=0;
				}
			}else if(_weaponSystem._wepType==1){
				//ちょっと特殊なやつ即射
				//ロックオンターゲットが居て、正面にターゲットがおらず、後ろにターゲットがいたり
				//正面にターゲットがいて、TURNしてる
				if((_machineStatus._lockTargetBehind != null && !_machineStatus._isTurned) || (_machineStatus._lockTarget != null && _machineStatus._isTurned)){
					// Needs no lock progress: a target behind while not turned, or a target ahead
					// while turned, is enough to start the delay.
					_delayTimer+=Time.deltaTime;
					//待機期間を設けて発射
					if(_delayTimer>_wepFireDelay){
						_weaponSystem._requetFire=true;
					}
				}else{
					_weaponSystem._requetFire=false;
					_delayTimer=0;
				}
			}else if(_weaponSystem._wepType==2){
				//hell、プレイヤーの場合はバリアの時も
				if(!_isPlayerAutoFire){//プレイヤーでないならばAI
					// Only a half lock is needed here. When _isPlayerAutoFire is true, this branch
					// leaves _requetFire unchanged.
					if(_machineStatus._lockTarget!=null && _machineStatus._lockProgress>=0.5f && !_machineStatus._isTurned){
						//距離に応じて発射タイミングを図る
						float _dist=Vector3.Distance(this.gameObject.transform.position,_machineStatus._lockTarget.transform.position);
						if(_dist<=100.0f){
							// Energy ratio decides firing, for example 80 of 100 gives 0.8, above
							// 0.75, so it fires.
							float _percent=_machineStatus._currentEnergy / _machineStatus._maxEnergy;
							if(_percent>0.75f){
								_weaponSystem._requetFire=true;
							}else{
								_weaponSystem._requetFire=false;
							}
						}else{
							_weaponSystem._requetFire=false;
						}
						// Every AI pass that has a lock records the measured distance, even when
						// out of range.
						_machineStatus._lockTargetRange=_dist;
					}else{
						_weaponSystem._requetFire=false;
					}
				}

			}else{
				//角度を気にせずフリーに打つ
				if((_machineStatus._lockTargetBehind != null) || (_machineStatus._lockTarget != null && _machineStatus._lockProgress >= 1.0f)){
					// Other types fire with no delay or angle check.
					_weaponSystem._requetFire=true;
				}else{
					_weaponSystem._requetFire=false;
				}
			}
		}else{
			_weaponSystem._requetFire=false;
		}
	}
}
