// Stand-in for UnityEngine.Debug, Application, ScreenCapture and Resources (log to stdout and EngineHost.Log; assets from EngineHost.ResourceLoader).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }   // a shipped player
		static string Str(object m) { return m == null ? "Null" : Convert.ToString(m, CultureInfo.InvariantCulture); }
		static void Write(string prefix, string line)
		{
			line = prefix + line;
			lock (EngineHost.Log) EngineHost.Log.Add(line);
			Console.WriteLine(line);
		}
		public static void Log(object message) { Write("", Str(message)); }
		public static void LogWarning(object message) { Write("[Warning] ", Str(message)); }
		public static void LogError(object message) { Write("[Error] ", Str(message)); }
		public static void LogException(Exception e) { LogException(e, null); }
		public static void LogException(Exception e, Object context)
		{
			string at = e.StackTrace?.Split('\n')[0].Trim();
			Write("[Error] ", e.GetType().Name + ": " + e.Message + (at != null ? " (" + at + ")" : ""));
		}
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
	}

	public static class Application
	{
		public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }
		public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
		public static void Quit() { EngineHost.QuitRequested = true; Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void CaptureScreenshot(string filename) { ScreenCapture.CaptureScreenshot(filename, 1); }
		public static void CaptureScreenshot(string filename, int superSize) { ScreenCapture.CaptureScreenshot(filename, superSize); }
	}

	public static class ScreenCapture
	{
		// a blank (black) PNG of the screen's size times superSize: there is no renderer
		public static void CaptureScreenshot(string filename, int superSize)
		{
			int w = Screen.width * Math.Max(1, superSize), h = Screen.height * Math.Max(1, superSize);
			var rows = new MemoryStream();
			using (var z = new System.IO.Compression.ZLibStream(rows, System.IO.Compression.CompressionLevel.Optimal, true))
				for (int y = 0; y < h; y++) z.Write(new byte[w + 1], 0, w + 1);	// filter byte and w black pixels
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			Chunk(png, "IHDR", new byte[] { (byte)(w >> 24), (byte)(w >> 16), (byte)(w >> 8), (byte)w, (byte)(h >> 24), (byte)(h >> 16), (byte)(h >> 8), (byte)h, 8, 0, 0, 0, 0 });
			Chunk(png, "IDAT", rows.ToArray());
			Chunk(png, "IEND", new byte[0]);
			string path = Path.GetFullPath(filename);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, png.ToArray());
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] body = new byte[data.Length + 4];
			System.Text.Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
			data.CopyTo(body, 4);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1)); }
			crc = ~crc;
			s.Write(new[] { (byte)(data.Length >> 24), (byte)(data.Length >> 16), (byte)(data.Length >> 8), (byte)data.Length }, 0, 4);
			s.Write(body, 0, body.Length);
			s.Write(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }, 0, 4);
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			// the loader's objects are templates: kept inactive (their scripts never run) and out of every scene
			Object o = null;
			EngineHost.DeferActivation++;
			try
			{
				o = EngineHost.ResourceLoader?.Invoke(path, systemTypeInstance);
				GameObject go = Object.GameObjectOf(o);
				if (go != null)
				{
					go._isTemplate = true; go._activeSelf = false;
					go._scene = SceneManagement.SceneManager.TemplateScene;
					if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
					if (systemTypeInstance == typeof(GameObject)) return go;
				}
			}
			finally { EngineHost.EndDefer(); }
			return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
	}
}
