/*
 * Runs screen fades and scene changes. OnGUI draws FadeTexture over the whole screen, with an
 * alpha that moves in the direction of fadeDir. Each transition coroutine calls BeginFade(1) and
 * loads its scene 0.25 s later. Start fades in, Update reacts to Escape and clicks, and once the
 * player script sets dead, the game returns to the menu. Escape also pauses or resumes the "Game"
 * scene through Time.timeScale and both audio sources.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GuiScript : MonoBehaviour {

	public Texture2D FadeTexture;
	private float fadeSpeed = 2f;
	private int drawDepth = -1000;
	private float alpha = 1f;
	private int fadeDir = -1;
	public bool dead;
	public AudioSource audioSource;
	public AudioSource temmieSource;
	public GameObject player;
	public Text pausedText;

	/// <summary>
	/// Only sets the direction; the return value is fadeSpeed, the change in alpha per second.
	/// </summary>
	public float BeginFade (int direction)
	{
		fadeDir = direction;
		return (fadeSpeed);
	}
	void OnGUI ()
	{
		// At fadeSpeed 2, going from 0 up to full opacity takes 0.5 s, so a scene that loads 0.25
		// s after BeginFade(1) is covered at alpha 0.5. While paused, Time.deltaTime is 0, so
		// alpha stays where Escape set it.
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01 (alpha);
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth = drawDepth;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), FadeTexture);
	}
	void Start ()
	{
		if (SceneManager.GetActiveScene ().name == "New Highscore") {
			StartCoroutine (Highscore ());
		}
		BeginFade (-1);
		if (SceneManager.GetActiveScene ().name == "Game" && dead == false) {
			pausedText.gameObject.SetActive (false);
		}

	}
	IEnumerator Highscore ()
	{
		// The highscore scene returns to the menu by itself after 12 s, or sooner on a click or
		// Escape.
		yield return new WaitForSeconds (12.00f);
		BeginFade (1);
		yield return new WaitForSeconds (0.25f);
		SceneManager.LoadScene ("Menu");
	}
	void Update ()
	{
		if (Input.GetMouseButtonDown(0)) {
			if (SceneManager.GetActiveScene ().name == "New Highscore") {
				StartCoroutine (Escape ());
			}
		}
		if (Input.GetKeyDown ("escape")) {
			StartCoroutine (Escape ());
		}
		// Die starts again every frame while dead is true; the first coroutine to finish loads the
		// menu.
		if (dead) {
			StartCoroutine (Die ());
		}
	}
	IEnumerator Escape ()
	{
		// In the Menu and Tutorial scenes, Escape quits after the fade.
		if (SceneManager.GetActiveScene ().name == "Menu" || SceneManager.GetActiveScene ().name == "Tutorial") {
			BeginFade (1);
			yield return new WaitForSeconds (0.25f);
			Application.Quit ();
		}
		if (SceneManager.GetActiveScene ().name == "TemShop" || SceneManager.GetActiveScene ().name == "New Highscore") {
			BeginFade (1);
			yield return new WaitForSeconds (0.25f);
			SceneManager.LoadScene ("Menu");
		}
		// A timeScale of 1 means the game is running. Pausing freezes time, shows the text, dims
		// the screen to alpha 0.5 and pauses both sources; the else branch undoes each of these
		// steps.
		if (SceneManager.GetActiveScene ().name == "Game" && Time.timeScale == 1 && dead == false) {
			pausedText.gameObject.SetActive (true);
			Time.timeScale = 0;
			alpha = 0.5f;
			audioSource.Pause ();
			temmieSource.Pause ();
		}
		else if (SceneManager.GetActiveScene ().name == "Game" && dead == false) {
			pausedText.gameObject.SetActive (false);
			Time.timeScale = 1;
			alpha = 0;
			audioSource.UnPause ();
			temmieSource.UnPause ();
		}
	}
	/// <summary>
	/// True from the menu toggle stores 1, which the background music script reads as muted.
	/// </summary>
	public void ChangeAudio (bool value)
	{
		if (value == true) {
			PlayerPrefs.SetInt ("AudioDisabled", 1);
		}
		else {
			PlayerPrefs.SetInt ("AudioDisabled", 0);
		}
	}
	public void NewHighscore()
	{
		StartCoroutine(HighScoreLoad());
	}
	IEnumerator HighScoreLoad ()
	{
		yield return new WaitForSeconds (1.25f);
		BeginFade (1);
		yield return new WaitForSeconds (0.25f);
		SceneManager.LoadScene ("New Highscore");
	}
	IEnumerator Die ()
	{
		yield return new WaitForSeconds (1.25f);
		BeginFade (1);
		yield return new WaitForSeconds (0.25f);
		SceneManager.LoadScene ("Menu");
	}
	public void ClickTutorial()
	{
		StartCoroutine (LoadTutorial ());
	}
	IEnumerator LoadTutorial()
	{
		BeginFade (1);
		yield return new WaitForSeconds (0.25f);
		SceneManager.LoadScene ("Tutorial");
	}
	public void BackToMenu()
	{
		StartCoroutine (LoadMenu ());
	}
	IEnumerator LoadMenu()
	{
		BeginFade (1);
		yield return new WaitForSeconds (0.25f);
		SceneManager.LoadScene ("Menu");
	}
	public void ClickStart()
	{
		StartCoroutine (LoadMain ());
	}
	IEnumerator LoadMain()
	{
		BeginFade (1);
		yield return new WaitForSeconds (0.25f);
		SceneManager.LoadScene ("Game");
	}
	public void ClickShop()
	{
		StartCoroutine (LoadShop ());
	}
	IEnumerator LoadShop()
	{
		BeginFade (1);
		yield return new WaitForSeconds (0.25f);
		SceneManager.LoadScene ("TemShop");
	}
}
