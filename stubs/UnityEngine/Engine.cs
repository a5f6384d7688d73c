// Stand-in for the rest of the Unity API the game calls: time, logging, application, prefs,
// scenes, animation, audio, camera, colliders, materials, gizmos, quality, WWW and attributes.
// Plain: no rendering, sound or physics; each keeps what it was told so a host can read it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		internal static double clock;
		public static float time => (float)clock;
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		// What was logged, as "Log: …", "Warning: …", "Error: …" or "Exception: …"; as in Unity, an
	// exception in a script's message or coroutine is logged and the frame goes on.
		public static readonly List<string> logged = new List<string>();
		public static void Log(object message) => logged.Add("Log: " + message);
		public static void LogWarning(object message) => logged.Add("Warning: " + message);
		public static void LogError(object message) => logged.Add("Error: " + message);
		public static void LogException(Exception exception) => logged.Add("Exception: " + exception);
	}

	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform =>
			OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer :
			OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer :
			OperatingSystem.IsAndroid() ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName { get; internal set; } = "";
		public static bool quitCalled { get; internal set; }
		public static void Quit() { quitCalled = true; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
	}

	public class AnimationState
	{
		public string name;
		public float length = 1f;
		public float speed = 1f;
		public float time;
		public int layer;
		public bool enabled;
		public float normalizedTime { get => time / length; set => time = value * length; }
	}

	// No clip assets here: every clip is a blank state one second long.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		public bool Play(string name)
		{
			var s = this[name];
			foreach (var o in states.Values.Where(o => o != s && o.layer == s.layer)) o.enabled = false;
			if (!s.enabled && s.speed < 0 && s.time <= 0) s.time = s.length;
			s.enabled = true;
			return true;
		}

		public void CrossFade(string name) => Play(name);
		public void Stop() { foreach (var s in states.Values) { s.enabled = false; s.time = 0; } }
		public bool IsPlaying(string name) => states.TryGetValue(name, out var s) && s.enabled;

		internal void Tick(float dt)
		{
			foreach (var s in states.Values.Where(s => s.enabled))
			{
				s.time += dt * s.speed;
				if (s.time > s.length || s.time < 0) { s.enabled = false; s.time = 0; }
			}
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name = "") { this.name = name; }
	}

	// Sound is not played: what was asked for is kept.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool isPlaying;
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}

	public class Camera : Behaviour
	{
		public static Camera main => StandIn.Host.objects
			.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetColor(string name, Color value) { values[name] = value; }
		public Color GetColor(string name) => values.TryGetValue(name, out var v) ? (Color)v : new Color(0, 0, 0, 0);
		public void SetFloat(string name, float value) { values[name] = value; }
		public float GetFloat(string name) => values.TryGetValue(name, out var v) ? (float)v : 0f;
		public void SetTextureOffset(string name, Vector2 value) { values[name + "_ST_offset"] = value; }
		public Vector2 GetTextureOffset(string name) => values.TryGetValue(name + "_ST_offset", out var v) ? (Vector2)v : new Vector2(0, 0);
		public void SetTextureScale(string name, Vector2 value) { values[name + "_ST_scale"] = value; }
		public Vector2 GetTextureScale(string name) => values.TryGetValue(name + "_ST_scale", out var v) ? (Vector2)v : new Vector2(1, 1);
	}

	// Nothing is drawn: each shape is kept as "Sphere (x, y, z) r" or "Cube (x, y, z) (w, h, d)".
	public static class Gizmos
	{
		public static readonly List<string> drawn = new List<string>();
		public static Color color = Color.white;
		public static void DrawSphere(Vector3 center, float radius) => drawn.Add("Sphere " + center + " " + radius);
		public static void DrawCube(Vector3 center, Vector3 size) => drawn.Add("Cube " + center + " " + size);
	}

	// A real HTTP GET; `yield return www` waits for the answer.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		readonly Task<byte[]> request;
		public byte[] bytes = new byte[0];

		public WWW(string url)
		{
			request = client.GetByteArrayAsync(url);
		}

		public bool isDone => request.IsCompleted;
		public int bytesDownloaded { get { Wait(); return bytes.Length; } }

		internal void Wait()
		{
			try { ((IAsyncResult)request).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(6)); bytes = request.Result; }
			catch (Exception) { } // a failed request has downloaded nothing
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	// No scene files: loading a scene drops the current scene's objects (DontDestroyOnLoad ones
	// stay) and records its name; the host then builds the new scene's objects.
	public static class SceneManager
	{
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (mode == LoadSceneMode.Single) StandIn.Host.UnloadScene();
			Application.loadedLevelName = sceneName;
		}
	}
}
