// Stand-in for the engine's time, input, prefs, screen, drawing and sound: only what src/ and play/
// use. Nothing is drawn or played; what would be is kept for the start to show.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum KeyCode { Space, Return, Escape, Mouse0 }

	public static class Time {
		internal static double now, sinceLoad;
		public static float timeScale = 1;
		public static float deltaTime => 0.02f * timeScale;
		public static float time => (float)now;
		public static float timeSinceLevelLoad => (float)sinceLoad;
	}

	/// <summary>
	/// A key or mouse button 0 (KeyCode.Mouse0) is down and held in the one frame it is pressed.
	/// </summary>
	public static class Input {
		public static bool GetKeyDown (KeyCode key) => Engine.pressed == key;
		public static bool GetKeyDown (string name) => System.Enum.TryParse (name, true, out KeyCode key) && GetKeyDown (key);
		public static bool GetKey (KeyCode key) => GetKeyDown (key);
		public static bool GetMouseButtonDown (int button) => button == 0 && GetKeyDown (KeyCode.Mouse0);
		public static bool GetMouseButton (int button) => GetMouseButtonDown (button);
	}

	/// <summary>
	/// Kept in memory; Load and Save keep them in a file, one "key, kind, value" line each.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();
		static string file;
		public static int GetInt (string key) => prefs.TryGetValue (key, out var v) && v is int i ? i : 0;
		public static string GetString (string key) => prefs.TryGetValue (key, out var v) && v is string s ? s : "";
		public static void SetInt (string key, int value) => prefs [key] = value;
		public static void SetString (string key, string value) => prefs [key] = value;
		public static bool HasKey (string key) => prefs.ContainsKey (key);
		public static void DeleteAll () => prefs.Clear ();
		public static void Load (string path)
		{
			file = path;
			DeleteAll ();
			if (!File.Exists (path))
				return;
			foreach (var line in File.ReadAllLines (path).Select (l => l.Split ('\t'))) {
				if (line [1] == "int")
					SetInt (line [0], int.Parse (line [2]));
				else
					SetString (line [0], line [2]);
			}
		}
		public static void Save ()
		{
			File.WriteAllLines (file, prefs.Select (p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
		}
	}

	public static class Screen {
		public static int width => 1920;
		public static int height => 1080;
	}

	public static class Application {
		/// <summary>
		/// Set by Quit; the start ends on it.
		/// </summary>
		public static bool hasQuit;
		public static bool isEditor => false;
		public static void Quit ()
		{
			hasQuit = true;
		}
	}

	public static class Debug {
		public static void DrawRay (Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawLine (Vector3 from, Vector3 to)
		{
		}
	}

	public class Texture2D {
	}

	public static class GUI {
		public static Color color = new Color (1, 1, 1, 1);
		public static int depth;
		/// <summary>
		/// The alpha of the last overlay drawn.
		/// </summary>
		public static float drawnAlpha;
		public static void DrawTexture (Rect position, Texture2D image)
		{
			drawnAlpha = color.a;
		}
	}

	public class Material {
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material ();
	}

	public class SpriteRenderer : Renderer {
	}

	public class AudioClip {
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying;
		bool paused;
		public void Play ()
		{
			isPlaying = true;
			paused = false;
		}
		public void Pause ()
		{
			paused = isPlaying;
			isPlaying = false;
		}
		public void UnPause ()
		{
			isPlaying = isPlaying || paused;
			paused = false;
		}
		public void Stop ()
		{
			isPlaying = paused = false;
		}
		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
		}
	}

	public class Animator : Behaviour {
		public void SetBool (string name, bool value)
		{
		}
	}
}
