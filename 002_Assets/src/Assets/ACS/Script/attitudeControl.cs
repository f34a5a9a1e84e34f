/*
 * Keeps a rigidbody machine tracking the ground under it. Update casts five downward rays from
 * rayShotPointers and stores each distance, or maxRayDistance on a miss, in rayLength. When ray 4
 * hits, it also sets gndOutHit if any of rays 0–3 hit a collider tagged "gndOut", and it holds the
 * machine at height 30 before the race starts. FixedUpdate reads those lengths. It publishes
 * speed, pulls the body toward the ray-4 hit point, and applies pitch and roll torque from the 0/1
 * and 2/3 length differences. It also strips local vertical velocity, adds side-slide force and
 * damping, brakes on gndOut, and caps spin and speed.
 */
using UnityEngine;
using System.Collections;

public class attitudeControl : MonoBehaviour 
{
	public Transform[] rayShotPointers;
	/// <summary>
	/// Update writes these distances and FixedUpdate reads them. Every entry is 0 until the first
	/// Update runs.
	/// </summary>
	private float[] rayLength = new float[5];
	private float[] rayLength2 = {50, 50, 50, 50};
	private float rayLength3;

	public Rigidbody myRigid;
	public LayerMask mask;

	/// <summary>
	/// This value is both the ray range and the length recorded on a miss, so a miss reads as full
	/// distance.
	/// </summary>
	const float maxRayDistance = 70.0f;

	public Transform myTransform;

	public bool gndOutHit;

	public machineStatus _machineStatus;

	public bool _isMine;

    private float _heightAdjuster;
    private float _targetHeight;
    private float _targetHeightEase;
    private RaycastHit _heightRay;

    private Vector3 _localPosGnd;

    public GameObject _playerInnerObj;

    private bool _heightSwitch;

    private float _imaginaryHeightTarget = 1.5f;

    private float _chkLength_fb = 0;
    private float _chkLength_lr = 0;

    private Vector3 _spownPos;

    public GameObject _dbg01;
    public GameObject _dbg02;

    private void Start()
    {
        this._targetHeightEase = 10.0f;
        this._imaginaryHeightTarget = 1.5f;
        // The spawn position is captured for the pre-race hold in Update.
        this._spownPos = this.transform.position;
    }

    void Update()
	{
		#region DISABLES_ATTITUDE_CONTROL
		// Destroy removes only this component and takes effect at the end of the frame, so the
		// rest of this Update still runs.
		if(commonVariables._cv_raceStatus == 4) { Destroy(this); }
        #endregion

        #region AQUIRE_GROUND_HEIGHT
        RaycastHit[] _rayHit = new RaycastHit[5];

		if(Physics.Raycast(this.rayShotPointers[0].position, this.rayShotPointers[0].TransformDirection(Vector3.down), out _rayHit[0], maxRayDistance, mask.value))
		{
			this.rayLength[0] = _rayHit[0].distance;
			Debug.DrawLine(this.rayShotPointers[0].position, _rayHit[0].point, Color.red);
		}
		else 
		{
			Debug.DrawRay(this.rayShotPointers[0].position, this.rayShotPointers[0].TransformDirection(Vector3.down) * maxRayDistance, Color.green);
			this.rayLength[0] = maxRayDistance;
		}

        if (Physics.Raycast(this.rayShotPointers[1].position, this.rayShotPointers[1].TransformDirection(Vector3.down), out _rayHit[1], maxRayDistance, mask.value))
        {
            this.rayLength[1] = _rayHit[1].distance;
            Debug.DrawLine(this.rayShotPointers[1].position, _rayHit[1].point, Color.red);
        }
        else
        {
            Debug.DrawRay(this.rayShotPointers[1].position, this.rayShotPointers[1].TransformDirection(Vector3.down) * maxRayDistance, Color.green);
            this.rayLength[1] = maxRayDistance;
        }

        if (Physics.Raycast(this.rayShotPointers[2].position, this.rayShotPointers[2].TransformDirection(Vector3.down), out _rayHit[2], maxRayDistance, mask.value))
        {
            this.rayLength[2] = _rayHit[2].distance;
            Debug.DrawLine(this.rayShotPointers[2].position, _rayHit[2].point, Color.red);
        }
        else
        {
            Debug.DrawRay(this.rayShotPointers[2].position, this.rayShotPointers[2].TransformDirection(Vector3.down) * maxRayDistance, Color.green);
            this.rayLength[2] = maxRayDistance;
        }

        if (Physics.Raycast(this.rayShotPointers[3].position, this.rayShotPointers[3].TransformDirection(Vector3.down), out _rayHit[3], maxRayDistance, mask.value))
        {
            this.rayLength[3] = _rayHit[3].distance;
            Debug.DrawLine(this.rayShotPointers[3].position, _rayHit[3].point, Color.red);
        }
        else
        {
            Debug.DrawRay(this.rayShotPointers[3].position, this.rayShotPointers[3].TransformDirection(Vector3.down) * maxRayDistance, Color.green);
            this.rayLength[3] = maxRayDistance;
        }

        if (Physics.Raycast(this.rayShotPointers[4].position, this.rayShotPointers[4].TransformDirection(Vector3.down), out _rayHit[4], maxRayDistance, mask.value))
		{
			this.rayLength[4] = _rayHit[4].distance;
			Debug.DrawLine(this.rayShotPointers[4].position, _rayHit[4].point, Color.cyan);
			// gndOutHit is recomputed only when ray 4 hits. If ray 4 misses, the previous value is
			// kept.
			this.gndOutHit = false;

			for(int _i = 0; _i < 4; _i++)
			{
				// A missed ray leaves its RaycastHit at the default, whose collider is null.
				if(_rayHit[_i].collider != null)
				{
					if(_rayHit[_i].collider.tag == "gndOut") { this.gndOutHit = true; }
				}
			}
		}
		else 
		{
			Debug.DrawRay(this.rayShotPointers[4].position, this.rayShotPointers[4].TransformDirection(Vector3.down) * maxRayDistance, Color.green);
			this.rayLength[4] = maxRayDistance;
		}
        #endregion

        #region STAGING
        //開始前処理（高所を落下する）
        if (commonVariables._cv_raceStatus == 0)
        {
            if(commonVariables._raceMode != 3)
            {
                // While race status is 0, the machine is pinned at y = 30 every frame. Outside
                // race mode 3, x and z are also snapped back to spawn; in mode 3 the current x and
                // z are kept.
                this.transform.position = new Vector3(this._spownPos.x, 30.0f, this._spownPos.z);
            }
            else
            {
                this.transform.position = new Vector3(this.transform.position.x, 30.0f, this.transform.position.z);
            }
        }
        #endregion
    }

    private void FixedUpdate()
    {
        #region CALC_VELOCITY
        if (this._isMine)
        {
            // Only the owned machine writes the shared commonVariables._currentVelocity.
            commonVariables._currentVelocity = this.myRigid.velocity.magnitude;
            this._machineStatus._currentVelocity = commonVariables._currentVelocity;
        }
        else
        {
            this._machineStatus._currentVelocity = this.myRigid.velocity.magnitude;
        }
        #endregion

        #region SPEED TO VERTICAL PURSUIT

        RaycastHit _rayHitTarget;

        if (Physics.Raycast(rayShotPointers[4].position, rayShotPointers[4].TransformDirection(Vector3.down), out _rayHitTarget, maxRayDistance, mask.value))
        {

        }
        else
        {
            // On a miss, the hit is reset so its transform is null and no ground pull happens.
            _rayHitTarget = new RaycastHit();
        }

        if (_rayHitTarget.transform != null)
        {
            // Each physics step moves 90% of the way to the ground point. For example, a body 10
            // units above the point ends up 1 unit above it.
            this.transform.position = Vector3.Lerp(this.transform.position, _rayHitTarget.point, 0.9f);
        }

        #endregion

        _chkLength_fb = this.rayLength[0] - this.rayLength[1];
        // The signed square keeps the direction and grows fast: a difference of 3 gives 9, and -3
        // gives -9. The ±200 clamp is reached at a difference of about 14.1.
        _chkLength_fb = _chkLength_fb * _chkLength_fb * Mathf.Sign(_chkLength_fb);
        if (_chkLength_fb > 200) { _chkLength_fb = 200; }
        else if(_chkLength_fb < -200) { _chkLength_fb = -200; }

        _chkLength_lr =  this.rayLength[2] - this.rayLength[3];
        _chkLength_lr = _chkLength_lr * _chkLength_lr * Mathf.Sign(_chkLength_lr);
        if (_chkLength_lr > 200) { _chkLength_lr = 200; }
        else if (_chkLength_lr < -200) { _chkLength_lr = -200; }

        #region MANUAL_ATTITUDE_CONTROL
        float _rSum = (rayLength[0] + rayLength[1] + rayLength[2] + rayLength[3]) / 4;
        bool _isSkewing = false;

        float _t01 = Mathf.Abs(_rSum - rayLength[0]);
        float _t02 = Mathf.Abs(_rSum - rayLength[1]);
        float _t03 = Mathf.Abs(_rSum - rayLength[2]);
        float _t04 = Mathf.Abs(_rSum - rayLength[3]);

        // Any ray more than 2 units from the four-ray mean counts as skew. For example, lengths 1,
        // 1, 1 and 6 give a mean of 2.25, and the last ray is off by 3.75.
        if (_t01 > 2.0f || _t02 > 2.0f || _t03 > 2.0f || _t04 > 2.0f)
        {
            _isSkewing = true;
        }

        // Torque is applied only when all four rays hit and there is no skew.
        if (rayLength[0] < maxRayDistance && rayLength[1] < maxRayDistance
            && rayLength[2] < maxRayDistance && rayLength[3] < maxRayDistance && !_isSkewing)
        {
            myRigid.AddTorque(this.transform.TransformDirection(Vector3.right) * _chkLength_fb * 20f, ForceMode.Acceleration);
            myRigid.AddTorque(this.transform.TransformDirection(Vector3.forward) * _chkLength_lr * 20f, ForceMode.Acceleration);
        }
        #endregion

        #region VALOCITY TO SIDE SLIDE ////

        // Velocity is converted to local space, its local y part is zeroed, and it is converted
        // back. This stops motion along the body's own up axis.
        Vector3 _vt = this.transform.InverseTransformDirection(myRigid.velocity);
        _vt = new Vector3(_vt.x, 0, _vt.z);
        myRigid.velocity = this.transform.TransformDirection(_vt);

        // The force scales with local sideways speed and adjustValue._adj_sideSlide. With a
        // positive factor, it opposes sliding to the right. Velocity is then damped by 0.9% every
        // step.
        myRigid.AddForce(this.transform.TransformDirection(Vector3.left) * _vt.x * adjustValue._adj_sideSlide);
        this.myRigid.velocity = this.myRigid.velocity * 0.991f;
        #endregion 

        #region ON GROUND
        if (gndOutHit)
        {
            float _squaredSpeed = myRigid.velocity.sqrMagnitude;

            // A squared speed of 2500 is a speed of 50. The deceleration grows with speed squared:
            // at speed 60 it is 3600*0.02 = 72.
            if (_squaredSpeed > 2500)
            {
                this.myRigid.AddForce((-myRigid.velocity.normalized) * _squaredSpeed * 0.02f, ForceMode.Acceleration);
            }
        }
        #endregion

        #region SPIN LIMIT
        // Spin is damped by 10% each step and then capped at a magnitude of 15.
        this.myRigid.angularVelocity *= 0.9f;

        if (this.myRigid.angularVelocity.magnitude > 15f)
        {
            this.myRigid.angularVelocity = this.myRigid.angularVelocity.normalized * 15f;
        }
        #endregion

        #region MAIN RIGID MAX VELO　
        // The cap checks the speed recorded at the start of this step, before slide and damping
        // change the velocity.
        if (this._machineStatus._currentVelocity > 1000f)
        {
            myRigid.velocity = myRigid.velocity.normalized * 1000f;
        }
        #endregion
    }

    /// <summary>
    /// Swings _heightAdjuster back and forth between about ±0.7. Each frame it eases toward ±0.8 in
    /// proportion to the remaining gap times a random ease of 0.1–0.3. It reverses, and picks a new
    /// ease, once its magnitude passes 0.7.
    /// </summary>
    private IEnumerator calcHeight()
    {
        bool _goingUp = true;
        float _t03 = 0.8f;

        while (true)
        {
            float _ease = Random.Range(0.1f, 0.3f);
            while (true)
            {
                yield return null;

                if (_goingUp)
                {
                    _t03 = 0.8f - this._heightAdjuster;
                    this._heightAdjuster += Time.deltaTime * _t03 * _ease;
                }
                else
                {
                    _t03 = -0.8f - this._heightAdjuster;
                    this._heightAdjuster += Time.deltaTime * _t03 * _ease;
                }

                if (Mathf.Abs(this._heightAdjuster) > 0.7f)
                {
                    _goingUp = !_goingUp;
                    if (_goingUp) { _t03 = 0.8f; }
                    else { _t03 = -0.8f; }
                    break;
                }
            }
        }
    }
}
