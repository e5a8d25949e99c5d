// Stand-in for the Unity engine's rendering, sound, camera, input, storage, web and platform
// classes as the scripts call them. Art and sound are blank placeholders: a name and a size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using UnityStandIn;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	/// <summary>A blank placeholder: a name and a size in world units.</summary>
	public class Sprite : Object
	{
		internal Vector2 size;

		/// <summary>The sprite is the rect at 100 pixels per unit.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { name = texture.name ?? "sprite", size = new Vector2(rect.width / 100, rect.height / 100) };
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>The sprite's size times the object's scale, around its position.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 size = sprite == null ? Vector3.zero : Vector3.Scale(sprite.size, transform.lossyScale);
				return new Bounds(transform.position, new Vector3(Math.Abs(size.x), Math.Abs(size.y), 0));
			}
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Animator : Behaviour
	{
		internal string state = "";
		public void Play(string stateName) { state = stateName; }
		public void SetInteger(string name, int value) { state = name + "=" + value; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>Plays nothing aloud; a clip that does not loop stops after its length of game time.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;
		float playedAt;

		public bool isPlaying { get { return playing && clip != null && (loop || Time.now - playedAt < clip.length); } }
		public void Play() { playing = true; playedAt = Time.now; }
		public void Stop() { playing = false; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main { get { return FindObjectOfType<Camera>(); } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * Screen.width / Screen.height,
				c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;
	}

	public enum KeyCode { Space, D, Escape, LeftArrow, RightArrow }

	/// <summary>Fed by the host: what is held this frame, and the frame before, gives down and up.</summary>
	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		static bool touching, touched, next;
		static Vector3 point, nextPoint;

		internal static void Set(bool touch, Vector3 at) { next = touch; nextPoint = at; }

		internal static void Reset()
		{
			touching = touched = next = false;
			held.Clear(); now.Clear(); before.Clear();
		}

		internal static void NextFrame()
		{
			touched = touching; touching = next;
			if (touching || touched) point = nextPoint;
			before = now; now = new HashSet<KeyCode>(held);
		}

		internal static bool released { get { return touched && !touching; } }

		public static Vector3 mousePosition { get { return point; } }
		public static bool GetMouseButton(int button) { return touching; }
		public static bool GetMouseButtonDown(int button) { return touching && !touched; }
		public static bool GetKey(KeyCode key) { return now.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return now.Contains(key) && !before.Contains(key); }
	}

	public static class GUI
	{
		/// <summary>The buttons drawn by the last repaint, and the one the touch went down on.</summary>
		internal static readonly List<(Rect position, Texture image)> drawn = new List<(Rect, Texture)>();
		static Rect? hot;
		static bool mouseEvent;

		/// <summary>Each OnGUI pass handles either the touch going down or up, or the repaint.</summary>
		internal static void Begin(bool mouse)
		{
			mouseEvent = mouse;
			if (mouse && Input.GetMouseButtonDown(0)) hot = null;
			if (!mouse) drawn.Clear();
		}

		/// <summary>True when the touch comes up inside the rect it went down in, the button being
		/// drawn when it went down (GUI y counts from the top).</summary>
		public static bool Button(Rect position, Texture image)
		{
			if (!mouseEvent) { drawn.Add((position, image)); return false; }
			bool inside = position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
			if (Input.GetMouseButtonDown(0) && hot == null && inside) hot = position;
			return Input.released && inside && hot.Equals(position);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static void OpenURL(string url) { Console.WriteLine("[Application] open " + url); }

		public static void Quit()
		{
			Console.WriteLine("[Application] quit");
			Host.HasQuit = true;
		}
	}

	/// <summary>Kept in a file (PLAYERPREFS_FILE, else playerprefs.txt in the working folder), read
	/// at first use and written by Save.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		internal static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

		internal static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(Path))
						foreach (string line in File.ReadAllLines(Path))
						{
							int eq = line.LastIndexOf('=');
							if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
						}
				}
				return values;
			}
		}

		internal static void Reload(bool wipe)
		{
			values = null;
			if (wipe) { values = new Dictionary<string, int>(); Save(); }
		}

		public static int GetInt(string key) { return Values.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save() { File.WriteAllLines(Path, Values.Select(p => p.Key + "=" + p.Value)); }
	}

	/// <summary>A real HTTP GET, done before the next frame. WWW_HOST (host:port) sends every
	/// request to that host instead, since the promotion servers can't be had.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		byte[] bytes = new byte[0];

		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		/// <summary>Sized from the PNG header; other data gives Unity's 8 x 8 placeholder.</summary>
		public Texture2D texture
		{
			get
			{
				bool png = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
				return png ? new Texture2D(Big(16), Big(20)) : new Texture2D(8, 8);
			}
		}

		int Big(int at) { return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3]; }

		public WWW(string url)
		{
			var uri = new UriBuilder(url);
			string host = Environment.GetEnvironmentVariable("WWW_HOST");
			if (!string.IsNullOrEmpty(host))
			{
				string[] parts = host.Split(':');
				uri.Host = parts[0];
				uri.Port = parts.Length > 1 ? int.Parse(parts[1]) : 80;
			}
			try
			{
				HttpResponseMessage response = client.GetAsync(uri.Uri).GetAwaiter().GetResult();
				if (response.IsSuccessStatusCode) bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				else error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}
	}

	/// <summary>The sign-in and leaderboard stand-in: prints each call and answers success.</summary>
	public static class Social
	{
		public static SocialPlatforms.ILocalUser localUser { get; } = new SocialPlatforms.LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine("[Social] achievement " + achievementID + " " + progress);
			callback(true);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("[Social] score " + score + " to " + board);
			callback(true);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	class LocalUser : ILocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			Console.WriteLine("[Social] signed in");
			callback(true);
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class InputField : Behaviour
	{
		public string text;
	}
}
