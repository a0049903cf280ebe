// Stand-in for the engine's UI, scene manager and event system, and for the ad service: only what
// src/ and play/ use.
using System;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
		public class ButtonClickedEvent {
			Action listeners;
			public void AddListener (Action call) => listeners += call;
			public void Invoke () => listeners?.Invoke ();
		}
	}

	/// <summary>
	/// onValueChanged fires whenever isOn changes, also when a script sets it.
	/// </summary>
	public class Toggle : Behaviour {
		bool on;
		public ToggleEvent onValueChanged = new ToggleEvent ();
		public bool isOn {
			get { return on; }
			set {
				if (on == value)
					return;
				on = value;
				onValueChanged.Invoke (value);
			}
		}
		public class ToggleEvent {
			Action<bool> listeners;
			public void AddListener (Action<bool> call) => listeners += call;
			public void Invoke (bool value) => listeners?.Invoke (value);
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	/// <summary>
	/// A load asked for during a frame happens at the frame's end.
	/// </summary>
	public static class SceneManager {
		internal static string activeName;
		public static Scene GetActiveScene () => new Scene { name = activeName };
		public static void LoadScene (string name)
		{
			Engine.nextScene = name;
		}
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem {
	}
}

// Stand-in for the ad service: an ad is always ready, and showing one shows nothing.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool IsReady () => true;
		public static void Show ()
		{
		}
	}
}
