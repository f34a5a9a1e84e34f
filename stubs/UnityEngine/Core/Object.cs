// Stand-in for UnityEngine.Object: names, ids, Unity's "fake null", deferred Destroy, Instantiate (deep tree clone with reference remap).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public class Object
	{
		static int _nextId;
		int _id = ++_nextId;
		string _name = "";
		internal bool _destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return o is Object b ? this == b : (o == null && _destroyed); }
		public override int GetHashCode() { return _id; }

		static bool IsNull(Object o) { return (object)o == null || o._destroyed; }
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		// ---- destroy ----
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineHost.QueueDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (!IsNull(obj)) EngineHost.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = GameObjectOf(target);
			if (go != null) go.transform.root.gameObject._scene = SceneManagement.SceneManager.DontDestroyScene;
		}

		// ---- instantiate ----
		public static Object Instantiate(Object original) { return Clone(original, null, false, default, default); }
		public static Object Instantiate(Object original, Transform parent) { return Instantiate(original, parent, false); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			if (instantiateInWorldSpace) { Transform t = TransformOf(original); return Clone(original, parent, true, t != null ? t.position : Vector3.zero, t != null ? t.rotation : Quaternion.identity); }
			return Clone(original, parent, false, default, default);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, true, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

		internal static GameObject GameObjectOf(Object o) { return o as GameObject ?? (o as Component)?.gameObject; }
		static Transform TransformOf(Object o) { return GameObjectOf(o)?.transform; }

		static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = GameObjectOf(original);
			if (srcGo == null)
			{	// an asset (material, clip...): a shallow copy
				Object copy = (Object)original.MemberwiseClone();
				copy._id = ++_nextId; copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			EngineHost.DeferActivation++;
			GameObject root;
			try
			{
				root = CloneTree(srcGo, map);
				foreach (var kv in new List<KeyValuePair<object, object>>(map))
					if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
				root.name = srcGo.name + "(Clone)";
				root._activeSelf = srcGo._activeSelf || srcGo._isTemplate;
				if (parent != null) root.transform.SetParent(parent, false);
				else root._scene = SceneManagement.SceneManager.CurrentScene;
				if (placed) { root.transform.position = position; root.transform.rotation = rotation; }
				EngineHost.Activate(root);
			}
			finally { EngineHost.EndDefer(); }
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name);
			map[src] = go;
			go.tag = src.tag; go.layer = src.layer; go._activeSelf = src._activeSelf;
			Transform st = src.transform, dt = go.transform;
			map[st] = dt;
			dt._localPosition = st._localPosition; dt._localRotation = st._localRotation; dt._localScale = st._localScale;
			foreach (Component c in src._components)
			{
				if (c is Transform) continue;
				Component nc = go.AddComponentRaw(c.GetType());
				map[c] = nc;
				if (c is Behaviour b) ((Behaviour)nc)._enabled = b._enabled;
			}
			foreach (Transform ch in st._children)
			{
				GameObject cc = CloneTree(ch.gameObject, map);
				cc.transform._parent = dt; dt._children.Add(cc.transform);
			}
			return go;
		}

		// What a clone gets: for the game's scripts (Assembly-CSharp*), what Unity serializes (public or [SerializeField], of a
		// serializable type; other fields keep the values the constructor gave them); for the stand-ins, every instance field.
		static readonly Dictionary<Type, FieldInfo[]> _fieldCache = new Dictionary<Type, FieldInfo[]>();
		static bool IsGameType(Type t) { return t.Assembly.GetName().Name.StartsWith("Assembly-CSharp"); }
		static FieldInfo[] FieldsOf(Type t)
		{
			if (_fieldCache.TryGetValue(t, out FieldInfo[] fs)) return fs;
			var list = new List<FieldInfo>();
			for (Type x = t; x != null && x != typeof(Object) && x != typeof(Component) && x != typeof(Behaviour) && x != typeof(MonoBehaviour) && x != typeof(object) && x != typeof(ValueType); x = x.BaseType)
				foreach (FieldInfo f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!IsGameType(x) || !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType, 0)) list.Add(f);
			return _fieldCache[t] = list.ToArray();
		}
		static bool Serializable(Type t, int depth)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && depth == 0 && Serializable(t.GetElementType(), 1);
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && depth == 0 && Serializable(t.GetGenericArguments()[0], 1);
			if (t.Assembly == typeof(Object).Assembly) return !t.IsInterface;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in FieldsOf(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v is Type || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (map.TryGetValue(v, out object done)) return done;
			if (v is Object) return v;
			Type t = v.GetType();
			if (t.IsValueType)
			{
				if (t.Assembly == typeof(Object).Assembly) return v;
				object box = v;   // already a copy
				foreach (FieldInfo f in FieldsOf(t)) f.SetValue(box, CopyValue(f.GetValue(v), map));
				return box;
			}
			if (v is Delegate d)
			{
				Delegate r = null;
				foreach (Delegate x in d.GetInvocationList())
					r = Delegate.Combine(r, x.Target != null && map.TryGetValue(x.Target, out object nt) ? Delegate.CreateDelegate(t, nt, x.Method) : x);
				return r;
			}
			if (v is Array a)
			{
				Array na = (Array)a.Clone();
				map[v] = na;
				Type et = t.GetElementType();
				if (!et.IsPrimitive && !et.IsEnum && et != typeof(string))
					for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			bool coll = v is IList || v is IDictionary;
			string asm = t.Assembly.GetName().Name;
			if (!coll && (asm.StartsWith("System") || asm.StartsWith("Microsoft") || asm == "mscorlib" || asm == "netstandard")) return v;
			object n;
			try { n = coll || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
			catch (Exception) { return v; }
			map[v] = n;
			if (v is IList l) foreach (object e in l) ((IList)n).Add(CopyValue(e, map));
			else if (v is IDictionary dic) foreach (DictionaryEntry e in dic) ((IDictionary)n)[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
			else foreach (FieldInfo f in FieldsOf(t)) f.SetValue(n, CopyValue(f.GetValue(v), map));
			return n;
		}
	}
}
