/*
 * Orbit camera driven by the mouse. The middle button pans a pivot within a box around its
 * starting position. The right button pitches the pivot and yaws a separate rotating object, and
 * the scroll wheel moves the camera along its local forward axis. A global stop flag disables all
 * of this, and stopRotate freezes panning and rotation for 0.6 seconds.
 */
using UnityEngine;

/*カメラ周りの挙動を制御するスクリプト*/
public class camController : MonoBehaviour {
	private Camera				_thisCam;		//カメラへの参照
	private Vector3				_defaultPos;	//注視点の標準位置
	private Vector3				_addPos;		//注視点の加算位置
	public	GameObject			_rotateObj;		//カメラが回転する回転体
	public	GameObject			_camPivot;		//カメラ角度制御ボーン
	private Vector3				_lastZoomPos;	//直前のズーム状態
	public	bool 				_lockXrot;		//横回転禁止
	private bool				_isMoving;		//回転中
	private float				_movingTimer;	//回転中タイマー

	void Start () {//初期化
		_defaultPos = _camPivot.transform.position;
		_thisCam = GetComponent<Camera>();
	}
	
	void Update () {//主機能

		if( !commonVariables._cameraActionStop ){//カメラ動作が制止中ではなかったら
			if(Input.GetMouseButton(2) && !_isMoving){//視点の移動 マウス中ボタン操作

				float	_velY = Input.GetAxis("Mouse X") * -0.08f;//Y軸を求める
				float	_velX = Input.GetAxis("Mouse Y") * -0.08f;//X軸を求める
				_addPos += new Vector3(_velY,_velX,0.0f);

				// The offset is clamped to ±1.5 on x and ±1.0 on y; for example, x 1.7 becomes
				// 1.5.
				if (Mathf.Abs(_addPos.x) > 1.5f) {//X軸制御
					_addPos = new Vector3(Mathf.Sign(_addPos.x) * 1.5f,_addPos.y,0);
				}
				if (Mathf.Abs(_addPos.y) > 1.0f) {//Y軸制御
					_addPos = new Vector3(_addPos.x,Mathf.Sign(_addPos.y) * 1.0f,0);
				}
				_camPivot.transform.position = _defaultPos + _addPos;
			}
			
			// _lockXrot blocks only this pitch branch; the yaw further down still runs.
			if( Input.GetMouseButton(1) && !_isMoving && !_lockXrot){//視点の上下 マウス右ボタン操作
				
				float _rotX = Input.GetAxis("Mouse Y") * -1.2f;
				_camPivot.transform.Rotate(Vector3.right,_rotX,Space.Self);//ローカルで縦回転

				//制御
				if( (_camPivot.transform.rotation.eulerAngles.x >= 35) && (_camPivot.transform.rotation.eulerAngles.x <= 180) ) {//上
					// Pitch is held between 320° and 35° (that is, -40° to 35°); the clamp writes
					// a world rotation with y and z set to zero.
					_camPivot.transform.rotation = Quaternion.Euler(new Vector3(35f,0f,0f));
				}else if( (_camPivot.transform.rotation.eulerAngles.x <= 320) && (_camPivot.transform.rotation.eulerAngles.x > 180) ) {//下
					_camPivot.transform.rotation = Quaternion.Euler(new Vector3(320f,0f,0f));
				}

			}


			/*よろしくない挙動を制御*/
			float	_scrl = Input.GetAxis("Mouse ScrollWheel");
			// The check runs before moving: a scroll step that leaves the range -10 to -1.5 is
			// undone next frame by restoring the last in-range position.
			if(_thisCam.transform.localPosition.z > -1.5 || _thisCam.transform.localPosition.z < -10){//距離の制御をする
				_thisCam.transform.localPosition = _lastZoomPos;
			}else{
				_lastZoomPos = _thisCam.transform.localPosition;
				_thisCam.transform.Translate( Vector3.forward * _scrl * 2f ,Space.Self);//スクロールでカメラ移動
			}

			if(Input.GetMouseButton(1) && !_isMoving){//カメラの横回転 マウス右ボタン操作
				float _rotY = Input.GetAxis("Mouse X") * -6.5f;

				_rotateObj.transform.Rotate(Vector3.up,_rotY,Space.World);//カメラの角度を更新
			}

			if(_isMoving){//カメラに動作制止を付加して演出を高める
				_movingTimer += Time.deltaTime;
				// stopRotate sets _isMoving; it clears after 0.6 seconds of accumulated frame
				// time.
				if(_movingTimer > 0.6f){//0.6秒間はカメラがロックされる
					_movingTimer = 0;
					_isMoving = false;
				}
			}
		}
	}

	public void stopRotate(){//回転を一時停止する
		_isMoving = true;
	}
}
