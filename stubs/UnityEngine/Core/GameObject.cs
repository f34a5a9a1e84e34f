// Stand-in for UnityEngine.GameObject: active state, tag/layer, components, finds and messages.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true, _isTemplate;
		internal Scene _scene;
		Transform _transform;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			_scene = SceneManager.CurrentScene;
			_transform = (Transform)AddComponentRaw(typeof(Transform));
			EngineHost.Register(this);
			if (components != null) foreach (Type t in components) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }
		public bool activeInHierarchy { get { return !_destroyed && _activeSelf && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy); } }
		public Scene scene { get { return _transform.root.gameObject._scene; } }
		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			_activeSelf = value;
			EngineHost.Activate(this);
		}

		// ---- components ----
		internal Component AddComponentRaw(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			c._gameObject = this;
			_components.Add(c);
			if (c is MonoBehaviour mb) EngineHost.Register(mb);
			return c;
		}
		public Component AddComponent(Type t)
		{
			if (t == typeof(Transform) && _transform != null) return _transform;
			Component c = AddComponentRaw(t);
			if (activeInHierarchy) EngineHost.Activate(this);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type t) { foreach (Component c in _components) if (t.IsInstanceOfType(c) && !c._destroyed) return c; return null; }
		public T GetComponent<T>() { foreach (Component c in _components) if (c is T r && !c._destroyed) return r; return default(T); }
		public Component[] GetComponents(Type t) { var l = new List<Component>(); foreach (Component c in _components) if (t.IsInstanceOfType(c) && !c._destroyed) l.Add(c); return l.ToArray(); }
		public T[] GetComponents<T>() { var l = new List<T>(); foreach (Component c in _components) if (c is T r && !c._destroyed) l.Add(r); return l.ToArray(); }

		internal void CollectInChildren<T>(List<T> into, bool includeInactive, Type t)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in _components) if (!c._destroyed && (t != null ? t.IsInstanceOfType(c) : c is T)) into.Add((T)(object)c);
			foreach (Transform ch in _transform._children) ch.gameObject.CollectInChildren(into, includeInactive, t);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); CollectInChildren(l, includeInactive, null); return l.ToArray(); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) { var l = new List<Component>(); CollectInChildren(l, includeInactive, t); return l.ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { T[] a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default(T); }
		public T GetComponentInParent<T>() { for (Transform p = _transform; p != null; p = p._parent) { if (!p.gameObject.activeInHierarchy) continue; T c = p.gameObject.GetComponent<T>(); if (c != null) return c; } return default(T); }

		// ---- messages ----
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			foreach (Component c in _components.ToArray())
				if (c is MonoBehaviour mb && !c._destroyed) any |= EngineHost.CallMessage(mb, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- finds ----
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in EngineHost.AllObjects())
			{
				if (!go.activeInHierarchy || go._isTemplate || go.name != parts[parts.Length - 1]) continue;
				Transform t = go._transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t._parent; ok = t != null && t.name == parts[i]; }
				if (ok && (!rooted || t._parent == null)) return go;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { GameObject[] a = FindGameObjectsWithTag(tag); return a.Length > 0 ? a[0] : null; }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var l = new List<GameObject>();
			foreach (GameObject go in EngineHost.AllObjects()) if (go.tag == tag && go.activeInHierarchy && !go._isTemplate) l.Add(go);
			return l.ToArray();
		}
	}
}
