// Stand-in for the Unity engine, not the real thing: the plain types, settings and components that the
// scripts use. Sprites and clips are named placeholders; there is no sound, screen or input device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		public static int Range(int min, int max) { return generator.Next(min, max); }

		/// <summary>
		/// This can return values up to but never equal to max, while Unity's float Range can also
		/// return max itself.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		internal static float time;
	}

	/// <summary>
	/// Only seven keys exist here, unlike Unity's full KeyCode list, so key commands accept only
	/// these names.
	/// </summary>
	public enum KeyCode { Escape, F, N, R, P, Space, RightArrow }

	public static class Input
	{
		/// <summary>
		/// GetKeyDown and GetKey read the same set here. In Unity, GetKeyDown is true only in the
		/// frame the key goes down, while GetKey stays true as long as the key is held.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }

		public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Screen
	{
		public static bool fullScreen;
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) { Engine.Request(name); }

		public static void LoadLevel(int index) { Engine.Request(index); }

		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestAsync(name); }

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			PlayerPrefs.Save();
			Engine.QuitRequested = true;
		}

		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		static string file;

		/// <summary>Host: the file that Save writes and first use reads back; setting it forgets what is in memory.</summary>
		public static string FilePath
		{
			get { return file; }
			set { file = value; prefs = null; }
		}

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, string>();
					if (file != null && File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
							prefs[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
				}
				return prefs;
			}
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value;
			int number;
			return Prefs.TryGetValue(key, out value) && int.TryParse(value, out number) ? number : defaultValue;
		}

		public static void SetInt(string key, int value) { Prefs[key] = value.ToString(); }

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) { Prefs[key] = value; }

		public static void DeleteAll() { Prefs.Clear(); }

		public static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Resources
	{
		/// <summary>
		/// This ignores systemTypeInstance and returns a prefab the host registered under path,
		/// while Unity loads an asset of that type from a Resources folder.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) { return Engine.Prefab(path); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate { }

	public class WaitForEndOfFrame { }

	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	public class ExecuteInEditMode : Attribute { }

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;

		public bool isPlaying { get { return playing && enabled; } }

		public void Play() { playing = true; }

		public void Stop() { playing = false; }

		/// <summary>How many one-shot clips it has played (there is no sound device).</summary>
		public int oneShotCount;

		public void PlayOneShot(AudioClip clip) { oneShotCount++; }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class ParticleSystem : Component { }

	public class PointEffector2D : Component { }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		internal Vector2 force;

		public void AddForce(Vector2 force)
		{
			this.force.x += force.x;
			this.force.y += force.y;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class RectTransform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser { }
}
