/*
 * Checks the first-start tutorial, menu navigation with its fades, the sound toggle across
 * restarts, ad charges, quitting, leaving the highscore screen and the fade-in each scene opens
 * with. Each test reads the active scene, GUI.drawnAlpha, screen text or PlayerPrefs.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {
	[Fact]
	public void FirstStartTeachesFourFlipsThenOpensTheMenu ()
	{
		// Clears the DidTutorial flag the base constructor set, so starting the menu redirects to
		// the tutorial.
		PlayerPrefs.DeleteAll ();
		Play.Begin ("Menu");
		Assert.Equal ("Tutorial", Scene);
		var runner = GameObject.Find ("Runner").transform;
		Do ("space", "wait 0.1", "click", "wait 0.6");
		// The click in the air was spent on landing: up to the ceiling and back down.
		Assert.Equal (-2.5f, runner.position.y);
		// One space and one click count as two tutorial flips.
		Assert.Equal (2, CursorScript.tutorialCounter);
		Do ("space", "wait 0.3", "click", "wait 0.3");
		// After the fourth flip the cursor hint shrinks to zero scale.
		Assert.Equal (0, GameObject.Find ("Cursor").transform.localScale.x);
		Assert.True (runner.position.x > 0);
		Do ("wait 1.9");
		Assert.Equal ("Tutorial", Scene);
		Do ("wait 0.1");
		Assert.Equal ("Menu", Scene);
		// A second start stays on the menu because finishing the tutorial is remembered.
		Play.Begin ("Menu");
		Assert.Equal ("Menu", Scene);
	}

	[Theory]
	[InlineData ("space", "Game")]
	[InlineData ("return", "Game")]
	[InlineData ("press Start", "Game")]
	[InlineData ("press Shop", "TemShop")]
	[InlineData ("press Tutorial", "Tutorial")]
	public void MenuShowsTheHighscoreAndFadesIntoItsScenes (string command, string scene)
	{
		PlayerPrefs.SetInt ("HighScore", 7);
		Play.Begin ("Menu");
		Assert.Contains ("Highscore: \" Highscore: 7\"", Play.Screen ());
		Do ("wait 1", command, "wait 0.2");
		// 0.2 s after the command the fade is still under way on the menu, and the scene changes
		// by 0.26 s.
		Assert.Equal ("Menu", Scene);
		Assert.True (GUI.drawnAlpha > 0.4f);
		Do ("wait 0.06");
		Assert.Equal (scene, Scene);
	}

	[Fact]
	public void SoundToggleSilencesTheMusicAcrossARestart ()
	{
		var file = Path.GetTempFileName ();
		// Prefs lines hold a name, a type and a value separated by tabs.
		File.WriteAllText (file, "DidTutorial\tint\t1\n");
		Play.Run (new StringReader ("press Sound"), file);
		// The second run gives no commands, so the muted volume can only come from the prefs file
		// written by the first run.
		Play.Run (new StringReader (""), file);
		Assert.Equal (0, Find<AudioSource> ("Music").volume);
		// The toggle is on while the music is silenced.
		Assert.True (Find<UnityEngine.UI.Toggle> ("Sound").isOn);
		Do ("press Sound");
		Assert.Equal (1, Find<AudioSource> ("Music").volume);
		File.Delete (file);
	}

	[Fact]
	public void WatchingAnAdSpendsAChargeForCoins ()
	{
		PlayerPrefs.SetInt ("AdsReady", 1);
		Play.Begin ("Menu");
		Assert.Contains ("AdsReady: \"1 \"", Play.Screen ());
		Do ("press Watch ad");
		// One charge is spent for 25 coins.
		Assert.Equal (0, PlayerPrefs.GetInt ("AdsReady"));
		Assert.Equal (25, PlayerPrefs.GetInt ("Coins"));
		var screen = Do ("press Watch ad");
		// With no charges left the button is disabled and the press pays nothing.
		Assert.Contains ("[Watch ad] disabled", screen);
		Assert.DoesNotContain ("AdsReady", screen);
		Assert.Equal (25, PlayerPrefs.GetInt ("Coins"));
	}

	[Fact]
	public void EscapeFadesOutAndQuits ()
	{
		Play.Begin ("Tutorial");
		Do ("wait 1", "escape", "wait 0.2");
		// Escape fades out first, and the quit lands between 0.2 and 0.26 s.
		Assert.False (Application.hasQuit);
		Do ("wait 0.06");
		Assert.True (Application.hasQuit);
	}

	[Theory]
	[InlineData ("click", "wait 0.3")]
	[InlineData ("escape", "wait 0.3")]
	[InlineData ("wait 11.9", "wait 0.4")]
	public void NewHighscoreReturnsToTheMenu (string command, string fade)
	{
		Play.Begin ("New Highscore");
		Do (command);
		Assert.Equal ("New Highscore", Scene);
		Do (fade);
		Assert.Equal ("Menu", Scene);
	}

	[Fact]
	public void EachSceneFadesIn ()
	{
		Play.Begin ("New Highscore");
		// Alpha starts at 0.96 and reaches 0 within 0.48 s.
		Assert.Equal (0.96f, GUI.drawnAlpha, 3);
		Do ("wait 0.48");
		Assert.Equal (0, GUI.drawnAlpha);
	}
}
