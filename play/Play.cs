// The start: loads the scenes that Scenes builds, runs frames on typed commands and prints the
// screen after each.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Play {
	/// <summary>
	/// Printed for any command not matched below, including "wait" followed by text that does not
	/// parse as a number.
	/// </summary>
	const string Commands = "commands: space, click, escape, return, wait S, press NAME";

	static void Main ()
	{
		Run (Console.In, "prefs.txt");
	}
	/// <summary>
	/// Begins in the Menu with the prefs kept in file, and runs the commands read from input until
	/// it ends or the game quits.
	/// </summary>
	public static void Run (TextReader input, string file)
	{
		PlayerPrefs.Load (file);
		Begin ("Menu");
		Console.WriteLine (Screen ());
		// The quit flag is checked before each read, so once a command makes the game quit, later
		// input lines are left unread.
		for (string line; !Application.hasQuit && (line = input.ReadLine ()) != null;) {
			Do (line);
			// Prefs are written after every command, so the file already holds each change made
			// before input ends or the game quits.
			PlayerPrefs.Save ();
			Console.WriteLine (Screen ());
		}
	}
	public static void Begin (string scene)
	{
		// The screen text formats numbers with the current culture, so this keeps "0.00" printing
		// with a dot whatever the machine's settings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// timeScale and the quit flag are static, so they are reset here; a scene begun after a
		// pause or a quit would otherwise not run.
		Time.timeScale = 1;
		Application.hasQuit = false;
		Engine.build = Scenes.Build;
		Engine.Load (scene);
		// One frame runs at once so the new scene's scripts get Start before the first screen is
		// printed.
		Engine.Frame ();
	}
	public static void Do (string command)
	{
		// The command is split at the first space only, so "press Watch ad" keeps "Watch ad" as
		// one name.
		var words = command.Trim ().Split (' ', 2);
		var argument = words.Length > 1 ? words [1] : "";
		// Click is sent as mouse button 0, and space, return and escape are parsed case-blind into
		// their KeyCode; each runs one frame with that key down.
		if (words [0] == "click")
			Engine.Frame (KeyCode.Mouse0);
		else if (words [0] is "space" or "return" or "escape")
			Engine.Frame (Enum.Parse<KeyCode> (words [0], true));
		else if (words [0] == "wait" && double.TryParse (argument, CultureInfo.InvariantCulture, out var seconds)) {
			// A frame is 0.02 s at timeScale 1, so "wait 1.5" runs 75 frames, while "wait 0.01"
			// gives 0.5, which rounds to even (0) and runs none. The count is in frames, so a
			// paused game still runs them without time passing.
			for (var frames = Math.Round (seconds / 0.02); frames > 0 && !Application.hasQuit; frames--)
				Engine.Frame ();
		} else if (words [0] == "press") {
			// The frame after the press lets scripts react, and a scene load asked for by the
			// click happens at that frame's end.
			Press (argument);
			Engine.Frame ();
		} else
			Console.WriteLine (Commands);
	}
	/// <summary>
	/// Clicks an active, interactable Button or flips an active, enabled Toggle.
	/// </summary>
	static void Press (string name)
	{
		// Find skips inactive objects, so pressing a hidden control prints "nothing to press".
		var target = GameObject.Find (name);
		var button = target?.GetComponent<Button> ();
		var toggle = target?.GetComponent<Toggle> ();
		// A Button wins over a Toggle on the same object. Flipping isOn fires the toggle's
		// listeners.
		if (button != null && button.interactable)
			button.onClick.Invoke ();
		else if (toggle != null && toggle.enabled)
			toggle.isOn = !toggle.isOn;
		else
			Console.WriteLine ("nothing to press: " + name);
	}
	public static string Screen ()
	{
		var screen = new StringBuilder ($"== {SceneManager.GetActiveScene ().name}, {Time.timeSinceLevelLoad:0.00} s\n");
		var camera = GameObject.Find ("Main Camera");
		if (camera != null)
			screen.Append ($"camera x {camera.transform.position.x:0.00}\n");
		// Only active objects are listed, in the order they were made; one object can give several
		// lines, e.g. a text line and a button line.
		foreach (var o in Engine.scene.Where (o => o.activeInHierarchy)) {
			var text = o.GetComponent<Text> ();
			var button = o.GetComponent<Button> ();
			var toggle = o.GetComponent<Toggle> ();
			var sprite = o.GetComponent<SpriteRenderer> ();
			if (text != null)
				screen.Append ($"{o.name}: \"{text.text}\"\n");
			if (button != null)
				screen.Append ($"[{o.name}]{(button.interactable ? "" : " disabled")}\n");
			if (toggle != null)
				screen.Append ($"[{o.name}] {(toggle.isOn ? "on" : "off")}{(toggle.enabled ? "" : ", disabled")}\n");
			if (sprite != null && sprite.enabled) {
				Vector3 at = o.transform.position, scale = o.transform.localScale;
				// Position is already in world terms, but scale is multiplied up the parents by
				// hand: a sprite of scale 1 under a parent of scale 2 prints scale 2.
				for (var up = o.transform.parent; up != null; up = up.parent)
					scale = new Vector3 (scale.x * up.localScale.x, scale.y * up.localScale.y, 1);
				screen.Append ($"{o.name} at ({at.x:0.00}, {at.y:0.00}) scale ({scale.x:0.##}, {scale.y:0.##})\n");
			}
		}
		if (GUI.drawnAlpha > 0)
			screen.Append ($"fade {GUI.drawnAlpha:0.00}\n");
		var music = GameObject.Find ("Music")?.GetComponent<AudioSource> ();
		if (music != null)
			screen.Append ($"music volume {music.volume}, {(music.isPlaying ? "playing" : "not playing")}\n");
		return screen.ToString ();
	}
}
