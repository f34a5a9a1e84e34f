// Stand-in for XInputDotNetPure (a gamepad: none connected unless the host says so; vibration is recorded).
namespace XInputDotNetPure {
	public enum PlayerIndex { One, Two, Three, Four }

	public struct GamePadState {
		readonly bool connected;
		public GamePadState(bool isConnected) { connected = isConnected; }
		public bool IsConnected { get { return connected; } }
	}

	public static class GamePad {
		public static bool Connected;			// set by the host/tests: a pad on PlayerIndex.One
		public static float LeftMotor, RightMotor;	// the last SetVibration call
		public static GamePadState GetState(PlayerIndex playerIndex) { return new GamePadState(Connected && playerIndex == PlayerIndex.One); }
		public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor) {
			LeftMotor = leftMotor;
			RightMotor = rightMotor;
		}
	}
}
