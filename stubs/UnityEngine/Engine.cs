// Stand-in for the game engine's services (UnityEngine): time, saved prefs, the application, sound,
// camera, input, downloads and assets. Devices (sound, browser, quit, log) print one line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime, time, timeScale = 1f;
		public static int frameCount;
	}

	// Kept in a file (Player.prefsFile), so a restart keeps them.
	public static class PlayerPrefs {
		static string _file;
		static Dictionary<string, int> _keys;

		static Dictionary<string, int> Keys() {
			string file = Player.prefsFile;
			if (_file != file) {
				_file = file;
				_keys = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			}
			return _keys;
		}
		static void Save() { File.WriteAllLines(_file, _keys.Select(p => p.Key + "=" + p.Value)); }

		public static bool HasKey(string key) { return Keys().ContainsKey(key); }
		public static int GetInt(string key) { int v; Keys().TryGetValue(key, out v); return v; }
		/// <summary>
		/// Each SetInt and DeleteAll rewrites the file at once, while Unity writes prefs on quit or
		/// on PlayerPrefs.Save.
		/// </summary>
		public static void SetInt(string key, int value) { Keys()[key] = value; Save(); }
		public static void DeleteAll() { Keys().Clear(); Save(); }
	}

	public enum SystemLanguage { English, Russian }

	public static class Application {
		public static int loadedLevel;
		public static SystemLanguage systemLanguage {
			get { return System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English; }
		}
		/// <summary>
		/// Prints the link instead of opening it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[browser] " + url); }
		public static void Quit() { Console.WriteLine("[quit]"); Player.quit = true; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine("[log] " + message); }
		public static void LogException(Exception e) { Console.WriteLine("[error] " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace.Split('\n')[0].Trim()); }
	}

	public class AudioClip : Object { }

	public static class AudioListener { public static float volume = 1f; }

	public class AudioSource : Behaviour {
		public float volume = 1f, pitch = 1f;
		public bool mute;
		/// <summary>
		/// Prints the clip's name instead of playing it.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("[sound] " + clip.name + (mute ? " (muted)" : "")); }
	}

	public static class Screen { public static int width = 800, height = 480; }

	// Orthographic: the screen's height spans twice orthographicSize around the camera.
	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float k = orthographicSize * 2f / Screen.height;
			return new Vector3(transform.position.x + (p.x - Screen.width / 2f) * k, transform.position.y + (p.y - Screen.height / 2f) * k, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			float k = Screen.height / (orthographicSize * 2f);
			return new Vector3(Screen.width / 2f + (p.x - transform.position.x) * k, Screen.height / 2f + (p.y - transform.position.y) * k, p.z);
		}
	}

	public struct Touch { public Vector2 position; }

	public static class Input { public static Touch[] touches = new Touch[0]; }

	public class WaitForSeconds {
		internal float _until;
		public WaitForSeconds(float seconds) { _until = Time.time + seconds; }
	}

	// Downloads for real; an http_proxy setting can point it at this machine.
	public class WWW {
		static HttpClient _http = new HttpClient();
		Task<byte[]> _task;
		public WWW(string url) { _task = _http.GetByteArrayAsync(url); }
		public bool isDone { get { return _task.IsCompleted; } }
		public string error { get { return _task.IsFaulted ? _task.Exception.InnerException.Message : null; } }
		public byte[] bytes { get { return _task.IsCompletedSuccessfully ? _task.Result : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		// Width and height come from the PNG header.
		public Texture2D texture {
			get {
				byte[] b = bytes;
				return b.Length < 24 ? new Texture2D(8, 8) : new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
			}
		}
	}

	public class Texture2D : Object {
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object {
		public Rect rect;
		/// <summary>
		/// The texture and pivot are ignored, so the sprite has no texture, unlike Unity's
		/// Sprite.Create.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { rect = rect }; }
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
	}

	public class Mesh : Object {
		public Vector3[] vertices;
		public int[] triangles;
	}

	public class MeshFilter : Component { public Mesh mesh; }

	public class ParticleSystem : Component {
		float _simulationSpeed = 1f;
		public MainModule main { get { return new MainModule { _system = this }; } }
		public struct MainModule {
			internal ParticleSystem _system;
			public float simulationSpeed { get { return _system._simulationSpeed; } set { _system._simulationSpeed = value; } }
		}
	}

	public class Animator : Behaviour { }

	public class TextAsset : Object {
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	// Assets under Resources/ beside the program.
	public static class Resources {
		public static T Load<T>(string path) where T : Object {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			// Only a .txt file loads, as a TextAsset; any other type gives null here, while
			// Unity's Resources.Load loads any asset type.
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) as T : null;
		}
	}
}
