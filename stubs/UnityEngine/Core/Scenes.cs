// Stand-in for UnityEngine.SceneManagement: scenes are built by EngineHost.SceneBuilder at the end of the frame that asked for them.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal int _handle;
		internal string _name;
		public string name { get { return _name; } }
		public bool isLoaded { get { int h = _handle; return h > 0 && SceneManager._loaded.Exists(s => s._handle == h); } }
		public GameObject[] GetRootGameObjects()
		{
			int h = _handle;
			return EngineHost.AllObjects().FindAll(g => g.transform._parent == null && g._scene._handle == h).ToArray();
		}
		public static bool operator ==(Scene a, Scene b) { return a._handle == b._handle; }
		public static bool operator !=(Scene a, Scene b) { return a._handle != b._handle; }
		public override bool Equals(object o) { return o is Scene s && s._handle == _handle; }
		public override int GetHashCode() { return _handle; }
	}

	public static class SceneManager
	{
		internal static readonly List<Scene> _loaded = new List<Scene>();
		internal static readonly Scene DontDestroyScene = new Scene { _handle = -1, _name = "DontDestroyOnLoad" };
		internal static readonly Scene TemplateScene = new Scene { _handle = -2, _name = "" };
		static Scene _active, _building;
		static int _nextHandle;
		class Pending { public string name; public LoadSceneMode mode; public bool unload; public AsyncOperation op; }
		static readonly List<Pending> _pending = new List<Pending>();

		internal static Scene CurrentScene { get { return _building._handle != 0 ? _building : _active; } }
		public static int sceneCount { get { return _loaded.Count; } }

		internal static void Reset()
		{
			_loaded.Clear(); _pending.Clear(); _building = default(Scene);
			_active = new Scene { _handle = ++_nextHandle, _name = "" };
			_loaded.Add(_active);
		}
		static SceneManager() { Reset(); }

		public static Scene GetActiveScene() { return _active; }
		public static Scene GetSceneAt(int i) { return _loaded[i]; }
		public static Scene GetSceneByName(string name)
		{
			foreach (Scene s in _loaded) if (s._name == name) return s;
			return default(Scene);
		}

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { _pending.Add(new Pending { name = sceneName, mode = mode }); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var p = new Pending { name = sceneName, mode = mode, op = new AsyncOperation() };
			_pending.Add(p);
			return p.op;
		}
		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			var p = new Pending { name = sceneName, unload = true, op = new AsyncOperation() };
			_pending.Add(p);
			return p.op;
		}

		// at the end of the frame: unload, load and build what was asked
		internal static void ProcessPending()
		{
			for (int guard = 0; guard < 8 && _pending.Count > 0; guard++)
			{
				Pending[] list = _pending.ToArray(); _pending.Clear();
				foreach (Pending p in list)
				{
					if (p.unload) Unload(p.name);
					else Load(p.name, p.mode);
					p.op?.Complete();
				}
			}
		}
		static void DestroyScene(Scene s)
		{
			foreach (GameObject go in s.GetRootGameObjects()) if (!go._destroyed) EngineHost.DestroyNow(go);
		}
		static void Unload(string name)
		{
			Scene s = GetSceneByName(name);
			if (!s.isLoaded) { Debug.LogError("Scene to unload is invalid: " + name); return; }
			DestroyScene(s);
			_loaded.RemoveAll(x => x._handle == s._handle);
			if (_active == s && _loaded.Count > 0) _active = _loaded[0];
		}
		static void Load(string name, LoadSceneMode mode)
		{
			var s = new Scene { _handle = ++_nextHandle, _name = name };
			if (mode == LoadSceneMode.Single)
			{
				foreach (Scene old in _loaded.ToArray()) { DestroyScene(old); }
				_loaded.Clear();
				_active = s;
			}
			_loaded.Add(s);
			_building = s;
			EngineHost.DeferActivation++;
			try { EngineHost.SceneBuilder?.Invoke(name); }
			catch (Exception e) { Debug.LogException(e); }
			finally { _building = default(Scene); EngineHost.EndDefer(); }
		}
	}
}
