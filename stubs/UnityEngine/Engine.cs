// Stand-in for the engine's player loop: loads scenes through the start's builder and runs frames
// in the order that ../shared/host.md gives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Engine {
		/// <summary>
		/// Builds the named scene's objects; the start sets it.
		/// </summary>
		public static Action<string> build;
		public static readonly List<GameObject> scene = new List<GameObject> ();
		internal static KeyCode? pressed;
		internal static string nextScene;
		static int frame;
		static readonly List<Routine> routines = new List<Routine> ();
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public double wakeTime;
		}

		public static void Load (string name)
		{
			scene.Clear ();
			routines.Clear ();
			touching.Clear ();
			nextScene = null;
			Time.sinceLoad = 0;
			SceneManager.activeName = name;
			build (name);
		}
		/// <summary>
		/// Takes a built object and its children out of the scene, as a prefab.
		/// </summary>
		public static GameObject KeepOut (GameObject prefab)
		{
			scene.RemoveAll (o => IsUnder (o, prefab));
			return prefab;
		}
		public static void Frame (KeyCode? key = null)
		{
			frame++;
			Time.now = Math.Round (Time.now + Time.deltaTime, 6);
			Time.sinceLoad = Math.Round (Time.sinceLoad + Time.deltaTime, 6);
			foreach (var s in Scripts ().Where (s => !s.started)) {
				s.started = true;
				Send (s, "Start");
			}
			if (Time.timeScale > 0) {
				// One FixedUpdate per frame: with 0.02 s frames this matches Unity's default fixed
				// step, and as in Unity none runs while timeScale is 0.
				Send (Scripts (), "FixedUpdate");
				Triggers ();
			}
			pressed = key;
			Send (Scripts (), "Update");
			pressed = null;
			foreach (var r in routines.ToList ()) {
				if (frame > r.frame && Time.now >= r.wakeTime - 1e-6 && !Advance (r))
					routines.Remove (r);
			}
			Send (Scripts (), "OnGUI");
			routines.RemoveAll (r => Gone (r.owner.gameObject));
			// Destroyed objects, their children and their coroutines leave at the frame's end, as
			// Unity delays destruction to after the update loop.
			scene.RemoveAll (Gone);
			if (nextScene != null)
				Load (nextScene);
		}
		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator steps)
		{
			var r = new Routine { owner = owner, steps = steps };
			if (Advance (r))
				routines.Add (r);
		}
		static bool Advance (Routine r)
		{
			if (!r.steps.MoveNext ())
				return false;
			r.frame = frame;
			r.wakeTime = r.steps.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
			return true;
		}
		static bool IsUnder (GameObject o, GameObject root) => o == root || (o.transform.parent != null && IsUnder (o.transform.parent.gameObject, root));
		static bool Gone (GameObject o) => o.destroyed || (o.transform.parent != null && Gone (o.transform.parent.gameObject));
		static List<MonoBehaviour> Scripts () => scene.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		static void Send (List<MonoBehaviour> scripts, string message)
		{
			foreach (var s in scripts.Where (s => s.gameObject.activeInHierarchy))
				Send (s, message);
		}
		static void Send (MonoBehaviour script, string message, params object[] args)
		{
			var key = (script.GetType (), message);
			if (!messages.TryGetValue (key, out var method))
				messages [key] = method = script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && method.GetParameters ().Length == args.Length)
				method.Invoke (script, args);
		}
		/// <summary>
		/// OnTriggerEnter2D once for each new overlap between a body's collider and a trigger.
		/// </summary>
		static void Triggers ()
		{
			var colliders = scene.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<BoxCollider2D> ()).ToList ();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
			foreach (var body in colliders.Where (c => c.GetComponent<Rigidbody2D> () != null)) {
				// Only OnTriggerEnter2D is sent; Unity also sends OnTriggerStay2D and
				// OnTriggerExit2D, which this stub never does.
				foreach (var trigger in colliders.Where (c => c.isTrigger && c.gameObject != body.gameObject && c.Overlaps (body))) {
					now.Add ((body, trigger));
					if (touching.Contains ((body, trigger)))
						continue;
					foreach (var s in body.gameObject.components.OfType<MonoBehaviour> ().ToList ())
						Send (s, "OnTriggerEnter2D", trigger);
					foreach (var s in trigger.gameObject.components.OfType<MonoBehaviour> ().ToList ())
						Send (s, "OnTriggerEnter2D", body);
				}
			}
			touching = now;
		}
	}
}
