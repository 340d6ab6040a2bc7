// Stand-in for the Unity engine (UnityEngine): application, settings, input, camera, physics, sound and animation, with no drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Imitates the parts of UnityEngine these tests use, keeping engine state in public static
	/// fields that tests set and read directly.
	/// </summary>
	public enum RuntimePlatform { WindowsPlayer, Android, IPhonePlayer }
	public enum KeyCode { LeftShift, RightShift }
	public struct Touch { public Vector2 deltaPosition; }
	public struct Resolution { public int width, height; }

	public static class Application {
		public static int loadedLevel = -1;
		public static string loadedLevelName;
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static string absoluteURL = "";
		public static string openedURL;
		public static bool quit;

		public static int levelCount { get { return Engine.scenes.Count; } }
		/// <summary>
		/// Only stores the name in Engine.pending, whereas Unity's LoadLevel loads the scene
		/// itself.
		/// </summary>
		public static void LoadLevel(string name) { Engine.pending = name; }
		public static bool CanStreamedLevelBeLoaded(int level) { return true; }
		public static float GetStreamProgressForLevel(int level) { return 1; }
		public static void OpenURL(string url) { openedURL = url; }
		public static void Quit() { quit = true; }
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int fallback) { object v; return prefs.TryGetValue(key, out v) ? (int)v : fallback; }
		public static float GetFloat(string key, float fallback) { object v; return prefs.TryGetValue(key, out v) ? (float)v : fallback; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		/// <summary>
		/// Does nothing in this stub; the preferences live only in memory, whereas Unity writes
		/// them to storage.
		/// </summary>
		public static void Save() { }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Time {
		public static float deltaTime, time;
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static bool[] held = new bool[3], down = new bool[3];
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static List<Touch> touches = new List<Touch>();

		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static float GetAxis(string axis) { float v; axes.TryGetValue(axis, out v); return v; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Debug {
		public static void Log(object message) { System.Console.WriteLine(message); }
	}

	public static class Screen {
		public static int width = 800, height = 600;
		public static bool fullScreen;
		public static Resolution[] resolutions = { new Resolution { width = 800, height = 600 }, new Resolution { width = 1920, height = 1080 } };
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class QualitySettings {
		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int level = 3;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Gizmos {
		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which draws the box in the scene view.
		/// </summary>
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public class Camera : Component {
		public float fieldOfView = 60, farClipPlane = 1000;

		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2) * l.z, w = h * Screen.width / Screen.height;
			return new Vector3(0.5f + l.x / w / 2, 0.5f + l.y / h / 2, l.z);
		}

		public Ray ScreenPointToRay(Vector3 s) {
			float h = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2), w = h * Screen.width / Screen.height;
			return new Ray(transform.position, transform.rotation * new Vector3((s.x / Screen.width * 2 - 1) * w, (s.y / Screen.height * 2 - 1) * h, 1));
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics {
		/// <summary>
		/// Each enabled collider is tested by its box bounds alone, not by the exact rotated shape
		/// that Unity's physics uses.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit { distance = distance };
			foreach (Collider c in Engine.Components().OfType<Collider>()) {
				float t;
				Bounds b = c.bounds;
				if (c.enabled && !b.Contains(ray.origin) && b.IntersectRay(ray, out t) && t <= hit.distance)
					hit = new RaycastHit { point = ray.GetPoint(t), distance = t, collider = c };
			}
			return hit.collider != null;
		}
	}

	public abstract class Collider : Component {
		public abstract Bounds bounds { get; }
		public Rigidbody attachedRigidbody {
			get {
				Transform t = transform;
				while (t != null && t.GetComponent<Rigidbody>() == null) t = t.parent;
				return t != null ? t.GetComponent<Rigidbody>() : null;
			}
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.position + transform.rotation * center, size); } }
	}

	public class Rigidbody : Component { }

	public class Texture2D : Object {
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class GUIText : Component {
		public string text;
	}

	public class AnimationClip : Object {
		public float length;
		public string function;
	}

	public class Animation : Component {
		public List<AnimationClip> clips = new List<AnimationClip>();

		/// <summary>
		/// Animates nothing. After the clip's length it only sends the clip's function message,
		/// whereas Unity plays the clip and fires its animation events at their set times.
		/// </summary>
		public bool Play(string name) {
			AnimationClip clip = clips.FirstOrDefault(c => c.name == name);
			if (clip != null) Engine.Run(this, Event(clip));
			return clip != null;
		}

		IEnumerator Event(AnimationClip clip) {
			yield return new WaitForSeconds(clip.length);
			if (clip.function != null) gameObject.SendMessage(clip.function);
		}
	}
}
