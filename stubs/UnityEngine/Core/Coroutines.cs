// Stand-in for Unity's yield instructions, Coroutine and AsyncOperation (resumed by EngineHost's frame loop).
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float _seconds; public WaitForSeconds(float seconds) { _seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal object _wait;          // what the coroutine waits on (null = next frame)
		internal double _resumeAt;      // for WaitForSeconds (scaled time)
		internal int _stamp;            // frame*10+phase of the last yield
		internal bool _done;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool _done;
		public bool isDone { get { return _done; } }
		internal void Complete() { _done = true; }
	}
}
