// Stand-in for the Unity player loop: object registry, lifecycle messages, coroutines, deferred Destroy, simulated Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameStep = 1f / 60f;
		public static Action<string> SceneBuilder;
		public static Func<string, Type, Object> ResourceLoader;
		public static Func<Ray, float, int, RaycastHit?> RaycastProvider;
		public static string PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-persistent");
		public static List<string> Log = new List<string>();
		public static bool QuitRequested;

		static List<GameObject> _objects = new List<GameObject>();
		static List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		static List<Coroutine> _coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, double>> _destroyQueue = new List<KeyValuePair<Object, double>>();
		static List<Action> _posted = new List<Action>();
		static List<GameObject> _deferred = new List<GameObject>();
		internal static int DeferActivation;
		static int _phase;   // frameCount*10 + phase, stamps coroutine yields

		public static void Reset(string persistentDataPath)
		{
			foreach (GameObject go in _objects) { go._destroyed = true; foreach (Component c in go._components) c._destroyed = true; }
			_objects.Clear(); _behaviours.Clear(); _coroutines.Clear(); _destroyQueue.Clear(); _deferred.Clear();
			lock (_posted) _posted.Clear();
			DeferActivation = 0; _phase = 0;
			Log.Clear(); QuitRequested = false;
			PersistentDataPath = persistentDataPath ?? PersistentDataPath;
			System.IO.Directory.CreateDirectory(PersistentDataPath);
			Time.Reset();
			SceneManager.Reset();
			TypesHost.Reset();
		}

		public static List<GameObject> AllObjects() { return _objects.FindAll(g => !g._destroyed); }
		public static void Post(Action action) { lock (_posted) _posted.Add(action); }

		public static void RunSeconds(float seconds)
		{
			int n = (int)Math.Ceiling(seconds / FrameStep - 1e-3);
			for (int i = 0; i < n && !QuitRequested; i++) Frame();
		}

		public static void Frame()
		{
			int f = Time.frameCount * 10;
			Time._deltaTime = FrameStep * Time.timeScale;
			_phase = f;
			Action[] posted;
			lock (_posted) { posted = _posted.ToArray(); _posted.Clear(); }
			foreach (Action a in posted) Guard(a);
			Input.BeginFrame();
			foreach (MonoBehaviour mb in _behaviours.ToArray())
				if (!mb._started && mb._awoken && mb.isActiveAndEnabled) { mb._started = true; Call(mb, "Start"); }
			_phase = f + 1;
			if (Time.timeScale > 0f)
			{
				Time._deltaTime = Time.fixedDeltaTime * Time.timeScale;
				Broadcast("FixedUpdate");
				Guard(() => Physics.Step(Time.fixedDeltaTime * Time.timeScale));
				Time._deltaTime = FrameStep * Time.timeScale;
			}
			_phase = f + 2;
			Broadcast("Update");
			_phase = f + 3;
			Resume(c => c._wait == null || c._wait is WaitForSeconds && Time._time + 1e-6 >= c._resumeAt || c._wait is AsyncOperation op && op.isDone
				|| !(c._wait is YieldInstruction), f);
			_phase = f + 5;
			Broadcast("LateUpdate");
			_phase = f + 6;
			Resume(c => c._wait is WaitForEndOfFrame, f + 6);
			_phase = f + 7;
			ProcessDestroys();
			SceneManager.ProcessPending();
			Time.Advance(FrameStep);
		}

		static void Guard(Action a) { try { a(); } catch (Exception e) { Debug.LogException(e); } }

		// ---- registry and lifecycle ----
		internal static void Register(GameObject go) { _objects.Add(go); }
		internal static void Register(MonoBehaviour mb) { _behaviours.Add(mb); }

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in _behaviours.ToArray())
				if (mb._started && mb.isActiveAndEnabled) Call(mb, message);
		}

		internal static void Activate(GameObject go)
		{
			if (DeferActivation > 0) { _deferred.Add(go); return; }
			RefreshTree(go);
		}
		internal static void EndDefer()
		{
			if (--DeferActivation > 0) return;
			while (_deferred.Count > 0)
			{
				GameObject[] list = _deferred.ToArray(); _deferred.Clear();
				foreach (GameObject go in list) if (!go._destroyed) RefreshTree(go);
			}
		}
		static void RefreshTree(GameObject go)
		{
			bool active = go.activeInHierarchy;
			foreach (Component c in go._components.ToArray()) if (c is MonoBehaviour mb) Refresh(mb, active);
			foreach (Transform ch in go.transform._children.ToArray()) if (!ch._destroyed) RefreshTree(ch.gameObject);
		}
		internal static void Refresh(MonoBehaviour mb)
		{
			if (DeferActivation > 0) { _deferred.Add(mb.gameObject); return; }
			Refresh(mb, mb.gameObject.activeInHierarchy);
		}
		static void Refresh(MonoBehaviour mb, bool goActive)
		{
			if (mb._destroyed) return;
			if (goActive)
			{
				if (!mb._awoken) { mb._awoken = true; Call(mb, "Awake"); if (mb._destroyed || !mb.gameObject.activeInHierarchy) return; }
				if (mb._enabled && !mb._enableCalled) { mb._enableCalled = true; Call(mb, "OnEnable"); }
				else if (!mb._enabled) Disable(mb);
			}
			else if (mb._enableCalled) { StopCoroutines(mb, c => true); Disable(mb); }
		}
		static void Disable(MonoBehaviour mb) { if (!mb._enableCalled) return; mb._enableCalled = false; Call(mb, "OnDisable"); }

		// ---- reflection ----
		static readonly Dictionary<(Type, string, bool), MethodInfo> _methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static MethodInfo FindMethod(Type t, string name, bool withArg = false)
		{
			var key = (t, name, withArg);
			if (_methods.TryGetValue(key, out MethodInfo found)) return found;
			MethodInfo first = null;
			for (Type x = t; x != null && x != typeof(MonoBehaviour) && x != typeof(object) && found == null; x = x.BaseType)
				foreach (MethodInfo m in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.ContainsGenericParameters) continue;
					int n = m.GetParameters().Length;
					if (n > 1) continue;
					if (first == null) first = m;
					if (n == (withArg ? 1 : 0)) { found = m; break; }
				}
			return _methods[key] = found ?? first;
		}
		// runs m (with arg if it takes one); a method returning IEnumerator becomes a coroutine, which is returned
		internal static Coroutine Invoke(MonoBehaviour mb, MethodInfo m, object arg)
		{
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			object r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
			return r is IEnumerator e && m.ReturnType == typeof(IEnumerator) ? StartCoroutine(mb, e) : null;
		}
		internal static void Call(MonoBehaviour mb, string name) { CallMessage(mb, name, null); }
		internal static bool CallMessage(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, arg != null);
			if (m == null) return false;
			try { Invoke(mb, m, arg); } catch (Exception e) { Debug.LogException(e); }
			return true;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (mb._destroyed || !mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { _owner = mb, _routine = routine };
			_coroutines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c)
		{
			object y;
			try
			{
				if (!c._routine.MoveNext()) { Finish(c); return; }
				y = c._routine.Current;
			}
			catch (Exception e) { Debug.LogException(e); Finish(c); return; }
			if (c._done) return;
			c._wait = y; c._stamp = _phase;
			if (y is WaitForSeconds w) c._resumeAt = Time._time + w._seconds;
			else if (y is IEnumerator e)
			{
				Coroutine child = c._owner.gameObject.activeInHierarchy ? StartCoroutine(c._owner, e) : null;
				c._wait = child != null && !child._done ? child : null;
			}
			else if (y is Coroutine ch && ch._done) c._wait = null;
		}
		static void Finish(Coroutine c)
		{
			if (c._done) return;
			c._done = true;
			_coroutines.Remove(c);
			foreach (Coroutine p in _coroutines.ToArray()) if (p._wait == c && !p._done) Step(p);
		}
		static void Resume(Predicate<Coroutine> ready, int before)
		{
			foreach (Coroutine c in _coroutines.ToArray())
				if (!c._done && c._stamp < before && !(c._wait is Coroutine) && ready(c)) Step(c);
		}
		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in _coroutines.ToArray())
				if (c._owner == (object)mb && match(c)) { c._done = true; _coroutines.Remove(c); }
		}

		// ---- destroy ----
		internal static void QueueDestroy(Object obj, float t) { _destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time._time + t)); }
		static void ProcessDestroys()
		{
			Predicate<KeyValuePair<Object, double>> isDue = p => p.Value <= Time._time + 1e-6;
			for (int guard = 0; guard < 10; guard++)
			{
				var due = _destroyQueue.FindAll(isDue);
				if (due.Count == 0) break;
				_destroyQueue.RemoveAll(isDue);
				foreach (var p in due) if (!p.Key._destroyed) DestroyNow(p.Key);
			}
			_objects.RemoveAll(g => g._destroyed);
			_behaviours.RemoveAll(b => b._destroyed);
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				var mbs = new List<MonoBehaviour>(); go.CollectInChildren(mbs, true, null);
				foreach (MonoBehaviour mb in mbs) Disable(mb);
				foreach (MonoBehaviour mb in mbs) if (mb._awoken && !mb._destroyed) Call(mb, "OnDestroy");
				var all = go.GetComponentsInChildren<Transform>(true);
				Transform p = go.transform._parent;
				if (p != null) p._children.Remove(go.transform);
				go.transform._parent = null;
				foreach (Transform t in all) { t.gameObject._destroyed = true; foreach (Component c in t.gameObject._components) Kill(c); }
			}
			else if (obj is Component c)
			{
				if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
				if (c is MonoBehaviour mb)
				{
					Disable(mb);
					if (mb._awoken) Call(mb, "OnDestroy");
				}
				c._gameObject?._components.Remove(c);
				Kill(c);
			}
			else obj._destroyed = true;
		}
		static void Kill(Component c)
		{
			c._destroyed = true;
			if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
		}
	}

	public static class Time
	{
		internal static double _time, _unscaled;
		internal static float _deltaTime = EngineHost.FrameStep, _timeScale = 1f;
		public static float fixedDeltaTime = EngineHost.FrameStep;
		public static int frameCount { get; private set; }
		public static float deltaTime { get { return _deltaTime; } }
		public static float time { get { return (float)_time; } }
		public static float realtimeSinceStartup { get { return (float)_unscaled; } }
		public static float timeScale
		{
			get { return _timeScale; }
			set { if (value < 0f) throw new ArgumentException("Time.timeScale can't be negative"); _timeScale = value; }
		}
		internal static void Advance(float step) { _time += step * _timeScale; _unscaled += step; frameCount++; }
		internal static void Reset() { _time = _unscaled = 0; frameCount = 0; _timeScale = 1f; _deltaTime = EngineHost.FrameStep; fixedDeltaTime = EngineHost.FrameStep; }
	}
}
