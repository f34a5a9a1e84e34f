// Stand-in for Unity's yield instructions, Coroutine and AsyncOperation (resumed by EngineHost's frame loop).
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float _seconds; public WaitForSeconds(float seconds) { _seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float _until;
		public WaitForSecondsRealtime(float time) { _until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < _until; } }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> _p;
		public WaitUntil(Func<bool> predicate) { _p = predicate; }
		public override bool keepWaiting { get { return !_p(); } }
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> _p;
		public WaitWhile(Func<bool> predicate) { _p = predicate; }
		public override bool keepWaiting { get { return _p(); } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal string _methodName;
		internal object _wait;          // what the coroutine waits on (null = next frame)
		internal double _resumeAt;      // for WaitForSeconds (scaled time)
		internal int _stamp;            // frame*10+phase of the last yield
		internal bool _done;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool _done;
		internal float _progress;
		public bool isDone { get { return _done; } }
		public float progress { get { return _done ? 1f : _progress; } }
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }
		public event Action<AsyncOperation> completed;
		internal void Complete() { _done = true; _progress = 1f; completed?.Invoke(this); }
	}
}
