using UnityEngine;
using XInputDotNetPure;

public class forcefeedbackManage : MonoBehaviour {
	public static float _pow;
	public static float _powOneshot;
	private float _leftPow;
	private float _rightPow;
	private float _leftPow2;
	private float _rightPow2;

	private bool playerIndexSet = false;
	private static PlayerIndex playerIndex;
	private GamePadState prevState;
	
	void Update(){
		
		// While no pad is chosen or the chosen one disconnects, all four slots are rescanned; the
		// loop never breaks, so the highest connected slot wins.
		if (!playerIndexSet || !prevState.IsConnected)
		{
			for (int i = 0; i < 4; ++i)
			{
				PlayerIndex testPlayerIndex = (PlayerIndex)i;
				prevState = GamePad.GetState(testPlayerIndex);
				if (prevState.IsConnected)
				{
					playerIndex = testPlayerIndex;
					playerIndexSet = true;
				}
			}
		}
		prevState = GamePad.GetState(playerIndex);



		// One-shot strength decays one unit per second and is clamped to 0..3; for example 2.0
		// becomes 1.5 after half a second, giving left 1.2 and right 1.5, while below 0.8 only the
		// right motor runs.
		_powOneshot -= Time.deltaTime;
		if (_powOneshot > 3){
			_powOneshot = 3;
		}
		else if(_powOneshot < 0){
			_powOneshot = 0;
		}

		if (_powOneshot > 0.8f){
			_leftPow = _powOneshot * 0.8f;
			_rightPow = _powOneshot;
		}
		else{
			_leftPow = 0;
			_rightPow = _powOneshot;
		}

		_leftPow2 = _pow * 0.8f;
		_rightPow2 = _pow;

		// Unless feedback is on, _currentPlace is 1 and race status is 2 or 3, both motors are
		// zeroed every frame.
		if (config._forcefeedback == true){
			if (commonVariables._currentPlace == 1){
				if (commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3){
					GamePad.SetVibration(playerIndex, _leftPow + _leftPow2,_rightPow + _rightPow2);
				}
				else{
					GamePad.SetVibration(playerIndex,0,0);
				}
			}
			else{
				GamePad.SetVibration(playerIndex,0,0);
			}
		}
		else{
			GamePad.SetVibration(playerIndex,0,0);
		}
	}
	public static void stopVibration(){
		GamePad.SetVibration(playerIndex,0,0);
	}
}
//EOF
