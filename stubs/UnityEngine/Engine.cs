// Stand-in for Unity's services (not the real UnityEngine): time, screen, camera, prefs, resources,
// audio (plays nothing), colliders, physics (records only), particles, renderers, Application, Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Screen
	{
		public static int width = 640, height = 1136;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) { Player.Output(message?.ToString()); }
		public static void LogError(object message) { Player.Output("Error: " + message); }
	}

	public static class Application
	{
		public static void OpenURL(string url) { Player.Output("OpenURL " + url); }
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 1f;
		public static Camera main
		{
			get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); }
		}
		// An orthographic camera looks down +z from its own position; the screen spans 2 * size high.
		public Ray ScreenPointToRay(Vector3 pos)
		{
			float aspect = (float)Screen.width / Screen.height;
			var p = transform.position;
			float x = p.x + (pos.x / Screen.width * 2f - 1f) * orthographicSize * aspect;
			float y = p.y + (pos.y / Screen.height * 2f - 1f) * orthographicSize;
			return new Ray(new Vector3(x, y, p.z), new Vector3(0, 0, 1));
		}
	}

	// Kept in memory; Save writes them to FilePath when the start names one, and Load reads it.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		public static string FilePath;

		public static void Load(string path)
		{
			FilePath = path;
			values = new Dictionary<string, string>();
			if (path != null && File.Exists(path))
				foreach (var line in File.ReadAllLines(path))
					if (line.Contains('=')) values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
		}
		public static void Save()
		{
			if (FilePath != null) File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "=" + kv.Value));
		}
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out var s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return values.TryGetValue(key, out var s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out var s) ? s : defaultValue;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	// Plays nothing: it only knows whether a clip is still sounding in game time.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		float endsAt;
		public bool isPlaying { get { return Time.time < endsAt; } }
		public void Play() { endsAt = clip == null ? 0 : loop ? float.MaxValue : Time.time + clip.length; }
		public void PlayOneShot(AudioClip c) { if (c != null) endsAt = Math.Max(endsAt, Time.time + c.length); }
	}

	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }

	public enum ForceMode { Force, Impulse }

	// Physics is not simulated: forces are only recorded.
	public class Rigidbody : Component
	{
		public Vector3 lastForce;
		public void AddForce(Vector3 force, ForceMode mode) { lastForce = force; }
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	// Emits nothing: it plays until stopped, and its particles live on for startLifetime after that.
	public class ParticleSystem : Component
	{
		public bool loop = true;
		public float startLifetime = 0.5f;
		float stoppedAt = -1;
		public void Stop() { if (stoppedAt < 0) stoppedAt = Time.time; }
		public bool IsAlive() { return stoppedAt < 0 || Time.time < stoppedAt + startLifetime; }
	}

	public class Material
	{
		public int renderQueue = 3000;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public static class Resources
	{
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		// Resources/<path>.prefab gives a GameObject that is not in the scene, .wav an AudioClip,
		// .csv or .txt a TextAsset; a missing file gives null.
		public static Object Load(string path)
		{
			if (cache.TryGetValue(path, out var o)) return o;
			var f = Path.Combine(Root, path);
			if (File.Exists(f + ".prefab")) o = Prefab.Load(File.ReadAllLines(f + ".prefab"));
			else if (File.Exists(f + ".wav"))
			{
				var b = File.ReadAllBytes(f + ".wav");
				// byte rate at 28, data size at 40 of a plain PCM header
				o = new AudioClip { length = (float)BitConverter.ToInt32(b, 40) / BitConverter.ToInt32(b, 28) };
			}
			else if (File.Exists(f + ".csv")) o = new TextAsset { text = File.ReadAllText(f + ".csv") };
			else if (File.Exists(f + ".txt")) o = new TextAsset { text = File.ReadAllText(f + ".txt") };
			if (o != null) { o.name = Path.GetFileName(path); cache[path] = o; }
			return o;
		}
		public static void UnloadUnusedAssets() { }
	}
}
