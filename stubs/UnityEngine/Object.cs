// Stand-in for the engine's objects and components: only what src/ and play/ use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public static void Destroy (GameObject obj)
		{
			// The object is only marked here; Engine removes it at the frame's end.
			obj.destroyed = true;
		}
		/// <summary>
		/// Copies the object, its children and their components' fields into the scene; fields that
		/// point inside the original point at the copy.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object> ();
			var copy = Copy (original, null, map);
			foreach (var c in map.Values.OfType<Component> ().Where (c => !(c is Transform))) {
				for (var t = c.GetType (); t != null; t = t.BaseType) {
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue (c) is Object v && map.TryGetValue (v, out var mapped))
							f.SetValue (c, mapped);
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		static GameObject Copy (GameObject original, Transform parent, Dictionary<object, object> map)
		{
			// The copy keeps the original's name; Unity gives a clone the name with "(Clone)"
			// added. No Awake is sent either.
			var copy = new GameObject (original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			map [original] = copy;
			map [original.transform] = copy.transform;
			foreach (var c in original.components.Where (c => !(c is Transform))) {
				var clone = (Component)c.MemberwiseCopy ();
				copy.components.Add (clone);
				map [c] = clone;
			}
			foreach (var child in original.transform.children)
				Copy (child.gameObject, copy.transform, map);
			return copy;
		}
	}

	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		public int layer;
		internal bool activeSelf = true;
		public Transform transform;
		internal bool destroyed;
		internal readonly List<Component> components = new List<Component> ();
		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value)
		{
			activeSelf = value;
		}
		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () where T : class => components.OfType<T> ().FirstOrDefault ();
		public bool CompareTag (string tag) => this.tag == tag;
		public static GameObject Find (string name) => Engine.scene.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : class => gameObject.GetComponent<T> ();
		internal object MemberwiseCopy () => MemberwiseClone ();
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		public Vector3 position {
			// World position is the parent's position plus the local one, ignoring the parent's
			// scale and rotation, unlike Unity's Transform.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		/// <summary>
		/// Keeps the world position, as the engine's parent setter does.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				var world = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = world;
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.StartCoroutine (this, routine);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public RequireComponent (Type type)
		{
		}
	}
}
