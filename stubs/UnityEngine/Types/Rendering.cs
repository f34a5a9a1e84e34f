// Stand-in for Unity's rendering types (no renderer: they keep what the scripts set; Camera projects with Unity's formulas).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, object> _props = new Dictionary<string, object>();
		readonly HashSet<string> _keywords = new HashSet<string>();
		public Shader shader;
		public int renderQueue = -1;
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source) { name = source.name; shader = source.shader; renderQueue = source.renderQueue; foreach (var kv in source._props) _props[kv.Key] = kv.Value; _keywords.UnionWith(source._keywords); }
		public Material() : this((Shader)null) { }
		internal Material Copy(string suffix) { return new Material(this) { name = name + suffix }; }

		T Get<T>(string key, T def) { object v; return _props.TryGetValue(key, out v) && v is T t ? t : def; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string key, Color c) { _props[key] = c; }
		public Color GetColor(string key) { return Get(key, key == "_Color" ? Color.white : Color.clear); }
		public void SetFloat(string key, float v) { _props[key] = v; }
		public void SetInt(string key, int v) { _props[key] = (float)v; }
		public void SetTextureOffset(string key, Vector2 v) { _props[key + "_ST.offset"] = v; }
		public void EnableKeyword(string k) { _keywords.Add(k); }
		public void DisableKeyword(string k) { _keywords.Remove(k); }
	}

	public class Renderer : Component
	{
		// Unity's rule: reading materials gives this renderer its own copies once
		Material[] _materials = new Material[0];
		bool _instanced;
		public bool enabled = true;
		public Material[] materials
		{
			get
			{
				if (!_instanced) { _materials = System.Array.ConvertAll(_materials, m => m != null ? m.Copy(" (Instance)") : null); _instanced = true; }
				return (Material[])_materials.Clone();
			}
			set { _materials = value != null ? (Material[])value.Clone() : new Material[0]; _instanced = true; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { Resize(width, height); }
		public bool Resize(int w, int h) { this.width = w; this.height = h; return true; }
		public bool LoadImage(byte[] data) { return true; }	// the pixels are not decoded
	}
	public sealed class MovieTexture : Texture
	{
		public bool loop;
		public void Play() { }
		public void Pause() { }
		public void Stop() { }
	}

	public class Camera : Behaviour
	{
		static readonly List<Camera> all = new List<Camera>();
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public Camera() { all.Add(this); }

		// the first enabled camera tagged MainCamera
		public static Camera main { get { all.RemoveAll(c => c._destroyed); foreach (Camera c in all) if (c.isActiveAndEnabled && c.tag == "MainCamera") return c; return null; } }

		public int pixelWidth { get { return Mathf.RoundToInt(Screen.width * rect.width); } }
		public int pixelHeight { get { return Mathf.RoundToInt(Screen.height * rect.height); } }
		public float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }
		// half the view's size at distance z
		Vector2 HalfExtent(float z) { float h = z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); return new Vector2(h * aspect, h); }
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			Vector2 e = HalfExtent(l.z);
			if (e.y == 0f) return new Vector3(0f, 0f, l.z);
			return new Vector3((l.x / e.x + 1f) * 0.5f * pixelWidth + rect.x * Screen.width, (l.y / e.y + 1f) * 0.5f * pixelHeight + rect.y * Screen.height, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector2 e = HalfExtent(s.z);
			float nx = (s.x - rect.x * Screen.width) / pixelWidth * 2f - 1f, ny = (s.y - rect.y * Screen.height) / pixelHeight * 2f - 1f;
			return transform.position + transform.rotation * new Vector3(nx * e.x, ny * e.y, s.z);
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(s.x, s.y, 1f)) - transform.position);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f, range = 10f;
	}
	public class LODGroup : Component { }

	public class TextMesh : Component
	{
		public string text = "";
	}
}
