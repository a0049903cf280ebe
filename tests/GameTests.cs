/*
 * Drives the Game and Tutorial scenes with scripted commands and checks running speed, camera and
 * scenery following, flipping between floor and ceiling, coin multipliers, score, death, saved
 * prefs and pausing. Each test starts a scene with Play.Begin, steps it with Do, which also
 * returns the screen text, and then reads objects found by name, the active scene and PlayerPrefs.
 * Raising Body.inviFrames delays death: the death theory ends the run near x 1.5 with 0 and near x
 * 8.5 with 100.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest {
	/// <summary>
	/// Looked up afresh on each access, so a value read after the scene changes comes from the new
	/// scene.
	/// </summary>
	static Transform Runner => GameObject.Find ("Runner").transform;
	static TemInteractScript Body => Find<TemInteractScript> ("Body");
	static float CameraX => GameObject.Find ("Main Camera").transform.position.x;

	[Fact]
	public void RunnerSpeedsUpWithTheCameraSceneryAndStagesFollowing ()
	{
		Play.Begin ("Game");
		// Keeps the runner alive for the whole test, so the timing checks are not cut short by a
		// death.
		Body.inviFrames = 100000;
		var bat = GameObject.Find ("Bat").transform;
		// A scale of 2 is set so the check below can see that facing changes only the sign of the
		// x scale and keeps its size.
		bat.GetComponent<WiggleScript> ().faceDirection = true;
		bat.localScale = new Vector3 (2, 2, 1);
		Do ("wait 0.5");
		Assert.Equal (5.89f, CameraX, 2);
		var start = Runner.position.x;
		Do ("wait 1");
		var firstSecond = Runner.position.x - start;
		Do ("wait 10");
		start = Runner.position.x;
		Do ("wait 1");
		// The distance covered in the twelfth second must beat the first second by more than 20
		// percent.
		Assert.True (Runner.position.x - start > firstSecond * 1.2f);
		Assert.True (Mathf.Abs (CameraX - (Runner.position.x + 7.89f)) < 1.5f);
		// Hills move at half the camera's speed with an offset of 7, so a camera at 27 puts them
		// at 10.
		Assert.Equal ((CameraX - 7) * 0.5f, GameObject.Find ("Hills").transform.position.x, 3);
		// The sky scrolls its texture at a tenth of the camera x, so a camera at 30 gives an
		// offset of 3.
		Assert.Equal (CameraX * 0.1f, Find<SpriteRenderer> ("Sky").material.mainTextureOffset.x, 3);
		// The bat hovers near (3, 1) but must have moved off x 3 exactly.
		Assert.True (bat.position.x != 3 && Mathf.Abs (bat.position.x - 3) < 1 && Mathf.Abs (bat.position.y - 1) < 1);
		Assert.True (Mathf.Abs (bat.localScale.x) == 2 && bat.localScale.z == 1);
		var stages = Engine.scene.Where (o => o.name == "Stage").Select (o => o.transform.position.x).ToList ();
		// Stages must reach from less than 20 behind the camera to beyond 8 ahead of it.
		Assert.True (stages.Min () > CameraX - 20 && stages.Max () > CameraX + 8);
		Assert.True (PlayerPrefs.GetInt ("Coins") > 11);
	}

	[Fact]
	public void SpaceOnTheFloorFlipsAndAPressInTheAirWaitsForLanding ()
	{
		Play.Begin ("Game");
		// The space at 1.24 s leaves the runner mid-flip, inside ±2.4.
		Do ("wait 1.24", "space", "wait 0.1");
		Assert.InRange (Runner.position.y, -2.4f, 2.4f);
		Do ("click", "wait 0.1");
		// The click made in the air is spent on landing on the ceiling, which is why the runner is
		// up and upside down, then back down 0.3 s later.
		Assert.True (Runner.position.y > 0 && Runner.localScale.y == -1);
		Do ("wait 0.3");
		Assert.True (Runner.position.y < 0 && Runner.localScale.y == 1);
	}

	[Fact]
	public void APressOnLandingFlipsAndLeavesTheQueuedOneForTheNextLanding ()
	{
		Play.Begin ("Tutorial");
		// The click 0.04 s after the space is made in the air and is held until a landing.
		Do ("space", "wait 0.04", "click", "wait 0.14");
		Assert.Equal (2, Runner.position.y);
		Do ("space", "wait 0.1");
		Assert.True (Runner.position.y < 2);
		Do ("wait 0.4");
		Assert.Equal (2.5f, Runner.position.y);
	}

	[Fact]
	public void RunnerFallsBesideAFloorEdge ()
	{
		Play.Begin ("Tutorial");
		// Placed beside a floor edge, the runner falls to -2.5 within 0.2 s.
		Runner.position = new Vector3 (49.8f, 0, 0);
		Do ("wait 0.2");
		Assert.Equal (-2.5f, Runner.position.y);
	}

	[Fact]
	public void CoinsCountTimesTheStackedMultipliersUntilTheyRunOut ()
	{
		Play.Begin ("Game");
		Body.inviFrames = 100000;
		Assert.Contains ("Coins: \" 1\"", Do ("wait 0.3"));
		// Multipliers stack from x 2 to x 8 while coins are collected.
		Assert.Contains ("Coins: \" 3<size=100><b><color=#ffff00ff> x 2 !", Do ("wait 0.3"));
		Assert.Contains ("Coins: \" 11<size=100><b><color=#ffff00ff> x 8 !", Do ("wait 0.4"));
		Assert.Equal (11, PlayerPrefs.GetInt ("Coins"));
		// After 6.6 s more the multiplier text is gone.
		Assert.DoesNotContain ("<size", Do ("wait 6.6"));
	}

	[Fact]
	public void ScoreCountsWholeSeconds ()
	{
		Play.Begin ("Game");
		// Score is the whole number of seconds, so 0.96 s still shows 0.
		Assert.Contains ("Score: \"Score: 0\"", Do ("wait 0.96"));
		Assert.Contains ("Score: \"Score: 1\"", Do ("wait 0.04"));
	}

	static float RunUntilDead ()
	{
		// Steps 0.02 s at a time for at most 1000 steps, about 20 s of play, stopping at death.
		for (int i = 0; i < 1000 && !Body.isDead; i++)
			Play.Do ("wait 0.02");
		Assert.False (Find<AudioSource> ("Music").isPlaying);
		return Time.timeSinceLevelLoad;
	}

	[Theory]
	[InlineData (0, 1.5f)]
	[InlineData (100, 8.5f)]
	public void SpikeOrWallEndsTheRunAndTheMenuFollows (int inviFrames, float deathX)
	{
		// A highscore of 50 is set so a short run cannot beat it, and it must stay unchanged.
		PlayerPrefs.SetInt ("HighScore", 50);
		Play.Begin ("Game");
		Body.inviFrames = inviFrames;
		RunUntilDead ();
		Assert.Equal (deathX, Runner.position.x, 0.5f);
		// The scene switches to the menu between 1.4 and 1.6 s after death.
		Do ("wait 1.4");
		Assert.Equal ("Game", Scene);
		Do ("wait 0.2");
		Assert.Equal ("Menu", Scene);
		Assert.Equal (50, PlayerPrefs.GetInt ("HighScore"));
		// A short run earns no ad charge.
		Assert.Equal (0, PlayerPrefs.GetInt ("AdsReady"));
	}

	[Theory]
	[InlineData (2, 3)]
	[InlineData (3, 3)]
	public void ALongRunSavesTheHighscoreAndEarnsAnAdCharge (int charges, int chargesAfter)
	{
		// Charges rise from 2 to 3 but stay at 3 from 3, so 3 is the cap.
		PlayerPrefs.SetInt ("AdsReady", charges);
		Play.Begin ("Game");
		Body.inviFrames = 250;
		var seconds = RunUntilDead ();
		// The saved highscore is the truncated run time, so 13.7 s saves 13.
		Assert.Equal ((int)seconds, PlayerPrefs.GetInt ("HighScore"));
		Assert.Equal (chargesAfter, PlayerPrefs.GetInt ("AdsReady"));
		Do ("wait 1.4");
		Assert.Equal ("Game", Scene);
		Do ("wait 0.2");
		Assert.Equal ("New Highscore", Scene);
	}

	[Fact]
	public void EscapePausesAndResumes ()
	{
		Play.Begin ("Game");
		Assert.DoesNotContain ("Paused", Do ("wait 0.5"));
		Do ("escape");
		var x = Runner.position.x;
		var screen = Do ("wait 1");
		Assert.Contains ("Paused: \"Paused\"", screen);
		// While paused the scene clock stays at 0.54 s, and the runner does not move.
		Assert.Contains ("Game, 0.54 s", screen);
		Assert.Contains ("fade 0.50", screen);
		Assert.Contains ("music volume 1, not playing", screen);
		Assert.Equal (x, Runner.position.x);
		screen = Do ("escape", "wait 0.1");
		Assert.DoesNotContain ("Paused", screen);
		Assert.Contains ("music volume 1, playing", screen);
		Assert.True (Runner.position.x > x);
	}

	[Fact]
	public void MenuSoundSettingHoldsInTheGame ()
	{
		Play.Begin ("Menu");
		// The sound choice made in the menu still mutes the music after the move into the game.
		Assert.Contains ("music volume 0", Do ("press Sound", "press Start", "wait 0.3"));
		Assert.Equal ("Game", Scene);
	}
}
