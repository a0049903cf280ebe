/*
 * Runs the main menu. It syncs the audio toggle from "AudioDisabled" and sends first-time players
 * to "Tutorial" once. It also shows the saved high score and starts the game on Return or Space.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuGuiScript : MonoBehaviour {
	public Toggle audioToggle;
	public GameObject gui;
	public Text highScoreText;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("AudioDisabled") == 1) {
			audioToggle.isOn = true;
		} else {
			audioToggle.isOn = false;
		}
		if (PlayerPrefs.GetInt ("DidTutorial") == 0) {
			// The flag is set before the load, so the tutorial is shown only on the first menu
			// visit.
			PlayerPrefs.SetInt ("DidTutorial", 1);
			SceneManager.LoadScene ("Tutorial");
		}
	}
	
	// Update is called once per frame
	void Update () {
		highScoreText.text = " Highscore: " + PlayerPrefs.GetInt ("HighScore");
		// && binds tighter than ||, so Space starts the game in any scene, while Return does so
		// only in "Menu".
		if (SceneManager.GetActiveScene ().name == "Menu" && Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.Space)) {
			gui.GetComponent<GuiScript> ().ClickStart ();
		}
	}
}
