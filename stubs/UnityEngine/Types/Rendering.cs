// Stand-in for Unity's rendering types (no renderer: they keep what the scripts set; Camera projects with Unity's formulas).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static int PropertyToID(string name) { return name.GetHashCode(); }
	}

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
		public bool HasProperty(string key) { return _props.ContainsKey(key); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public void SetColor(string key, Color c) { _props[key] = c; }
		public Color GetColor(string key) { return Get(key, key == "_Color" ? Color.white : Color.clear); }
		public void SetFloat(string key, float v) { _props[key] = v; }
		public float GetFloat(string key) { return Get(key, 0f); }
		public void SetInt(string key, int v) { _props[key] = (float)v; }
		public int GetInt(string key) { return (int)Get(key, 0f); }
		public void SetVector(string key, Vector4 v) { _props[key] = v; }
		public Vector4 GetVector(string key) { return Get(key, Vector4.zero); }
		public void SetTexture(string key, Texture t) { _props[key] = t; }
		public Texture GetTexture(string key) { return Get<Texture>(key, null); }
		public void SetTextureOffset(string key, Vector2 v) { _props[key + "_ST.offset"] = v; }
		public Vector2 GetTextureOffset(string key) { return Get(key + "_ST.offset", Vector2.zero); }
		public void SetTextureScale(string key, Vector2 v) { _props[key + "_ST.scale"] = v; }
		public Vector2 GetTextureScale(string key) { return Get(key + "_ST.scale", Vector2.one); }
		public void EnableKeyword(string k) { _keywords.Add(k); }
		public void DisableKeyword(string k) { _keywords.Remove(k); }
		public bool IsKeywordEnabled(string k) { return _keywords.Contains(k); }
		public void CopyPropertiesFromMaterial(Material m) { foreach (var kv in m._props) _props[kv.Key] = kv.Value; }
	}

	public class Renderer : Component
	{
		// Unity's rule: reading material(s) gives this renderer its own copies once; sharedMaterial(s) are the assets
		Material[] _materials = new Material[0];
		bool _instanced;
		public bool enabled = true, receiveShadows = true, isVisible = true;
		public int sortingOrder;
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public Material[] sharedMaterials { get { return (Material[])_materials.Clone(); } set { _materials = value != null ? (Material[])value.Clone() : new Material[0]; _instanced = false; } }
		public Material sharedMaterial { get { return _materials.Length > 0 ? _materials[0] : null; } set { SetFirst(value); } }
		void SetFirst(Material m) { Material[] a = _materials.Length == 0 ? new Material[1] : (Material[])_materials.Clone(); a[0] = m; _materials = a; }
		public Material[] materials
		{
			get
			{
				if (!_instanced) { _materials = System.Array.ConvertAll(_materials, m => m != null ? m.Copy(" (Instance)") : null); _instanced = true; }
				return (Material[])_materials.Clone();
			}
			set { _materials = value != null ? (Material[])value.Clone() : new Material[0]; _instanced = true; }
		}
		public Material material { get { Material[] m = materials; return m.Length > 0 ? m[0] : null; } set { SetFirst(value); } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; public Transform rootBone; public Transform[] bones = new Transform[0]; }
	public class TrailRenderer : Renderer
	{
		public float time = 5f, startWidth = 1f, endWidth = 1f, widthMultiplier = 1f;
		public Color startColor = Color.white, endColor = Color.white;
		public bool emitting = true;
		public void Clear() { }
	}
	public class LineRenderer : Renderer
	{
		readonly List<Vector3> _points = new List<Vector3>();
		public float startWidth = 1f, endWidth = 1f, widthMultiplier = 1f;
		public Color startColor = Color.white, endColor = Color.white;
		public bool useWorldSpace = true;
		public int positionCount { get { return _points.Count; } set { while (_points.Count < value) _points.Add(Vector3.zero); if (_points.Count > value) _points.RemoveRange(value, _points.Count - value); } }
		public void SetPosition(int i, Vector3 p) { _points[i] = p; }
		public Vector3 GetPosition(int i) { return _points[i]; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];
		public Bounds bounds;
		public int vertexCount { get { return vertices.Length; } }
		public void RecalculateNormals() { }
		public void RecalculateBounds() { Bounds b = new Bounds(vertices.Length > 0 ? vertices[0] : Vector3.zero, Vector3.zero); foreach (Vector3 v in vertices) b.Encapsulate(v); bounds = b; }
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; colors = new Color[0]; }
	}
	public class MeshFilter : Component { public Mesh sharedMesh; public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } } }

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode;
		public int anisoLevel = 1;
	}
	public class Texture2D : Texture
	{
		Color[] _pixels;
		byte[] _encoded;
		public Texture2D() : this(8, 8) { }
		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public bool Resize(int w, int h) { this.width = w; this.height = h; _pixels = new Color[w * h]; _encoded = null; return true; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) _pixels[y * width + x] = c; }
		public Color GetPixel(int x, int y) { return x >= 0 && y >= 0 && x < width && y < height ? _pixels[y * width + x] : Color.clear; }
		public Color[] GetPixels() { return (Color[])_pixels.Clone(); }
		public void SetPixels(Color[] c) { if (c.Length == _pixels.Length) _pixels = (Color[])c.Clone(); }
		public void Apply() { }
		public void ReadPixels(Rect source, int x, int y) { }
		// keeps the image file and takes its size from a PNG header (the pixels are not decoded)
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') { Resize(8, 8); return false; }
			Resize((data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19], (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23]);
			_encoded = (byte[])data.Clone();
			return true;
		}
		public byte[] EncodeToPNG() { return _encoded != null ? (byte[])_encoded.Clone() : Png.Blank(width, height); }
	}
	public class RenderTexture : Texture
	{
		public int depth;
		public RenderTexture() : this(256, 256, 24) { }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
		public static RenderTexture active;
		public bool Create() { return true; }
		public void Release() { }
	}
	public sealed class MovieTexture : Texture
	{
		public bool loop, isPlaying;
		public float duration;
		public AudioClip audioClip;
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public class Camera : Behaviour
	{
		static readonly List<Camera> all = new List<Camera>();
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, orthographicSize = 5f;
		public bool orthographic;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public RenderTexture targetTexture;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public int renderCount;
		public Camera() { all.Add(this); }

		static bool Live(Camera c) { return !c._destroyed && c._gameObject != null && c.isActiveAndEnabled; }
		// the first enabled camera tagged MainCamera
		public static Camera main { get { all.RemoveAll(c => c._destroyed); foreach (Camera c in all) if (Live(c) && c.tag == "MainCamera") return c; return null; } }
		public static Camera[] allCameras { get { all.RemoveAll(c => c._destroyed); return all.FindAll(Live).ToArray(); } }
		public static int allCamerasCount { get { return allCameras.Length; } }
		public void Render() { renderCount++; }

		public int pixelWidth { get { return Mathf.RoundToInt((targetTexture != null ? targetTexture.width : Screen.width) * rect.width); } }
		public int pixelHeight { get { return Mathf.RoundToInt((targetTexture != null ? targetTexture.height : Screen.height) * rect.height); } }
		public float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }
		// half the view's size at distance 1 (perspective) or in world units (orthographic)
		Vector2 HalfExtent(float z) { float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); return new Vector2(h * aspect, h); }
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
		public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z); }
		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z)); }
		public Ray ScreenPointToRay(Vector3 s)
		{
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), transform.rotation * Vector3.forward);
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(s.x, s.y, 1f)) - transform.position);
		}
		public Ray ViewportPointToRay(Vector3 v) { return ScreenPointToRay(new Vector3(v.x * pixelWidth, v.y * pixelHeight, 0f)); }
	}

	public enum LightType { Spot, Directional, Point, Area }
	public enum LightShadows { None, Hard, Soft }
	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f, range = 10f, spotAngle = 30f, shadowStrength = 1f;
		public LightShadows shadows;
	}
	public class LODGroup : Component { public bool enabled = true; public void ForceLOD(int index) { } }
	public class Projector : Behaviour { public Material material; public float fieldOfView = 60f, nearClipPlane = 0.1f, farClipPlane = 100f, orthographicSize = 10f; public bool orthographic; }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1f;
		public TextAnchor anchor;
	}

	// a blank PNG (used by Texture2D.EncodeToPNG and the screenshot)
	internal static class Png
	{
		public static byte[] Blank(int width, int height)
		{
			width = System.Math.Max(1, width); height = System.Math.Max(1, height);
			var raw = new System.IO.MemoryStream();
			for (int y = 0; y < height; y++) { raw.WriteByte(0); raw.Write(new byte[width * 3], 0, width * 3); }
			var z = new System.IO.MemoryStream();
			using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true)) raw.WriteTo(zs);
			var png = new System.IO.MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			Be(ihdr, 0, (uint)width); Be(ihdr, 4, (uint)height); ihdr[8] = 8; ihdr[9] = 2;
			Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void Be(byte[] b, int o, uint v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
		static void Chunk(System.IO.Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8]; Be(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8); s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] c = new byte[4]; Be(c, 0, ~crc); s.Write(c, 0, 4);
		}
	}
}
