/*
 * Drives the tutorial prompt. A pulsing cursor counts down four clicks or Space presses, and
 * shrinks to 0.9 while the input is held. Once the count reaches zero the cursor shrinks away, the
 * player speeds up, and the "Menu" scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class CursorScript : MonoBehaviour {
	/// <summary>
	/// The counter is static, so all instances share it; Start resets it to 4.
	/// </summary>
	public static int tutorialCounter = 4;
	public float scalePulse = 0;
	private float dampVelocity = 1f;
	public float dampedPulse;
	public GameObject temmie;
	void Start ()
	{
		scalePulse = 5;
		tutorialCounter = 4;
	}
	void OnLevelIsLoaded ()
	{
		scalePulse = 5;
		tutorialCounter = 4;
	}
	void Update () {
		if (tutorialCounter == 0) {
			if (transform.localScale.x > 0) {
				transform.localScale = new Vector3 (transform.localScale.x - 0.1f, transform.localScale.y - 0.1f, transform.localScale.z - 0.1f);
			} else {
				transform.localScale = new Vector3 (0, 0, 0);
			}
		}
		// && binds tighter than ||, so this reads (click and count > 0) or (Space and count > 0).
		if (Input.GetMouseButtonDown(0) && tutorialCounter > 0 || Input.GetKeyDown (KeyCode.Space) && tutorialCounter > 0) {
			tutorialCounter--;
		}
		if (Input.GetMouseButton (0) && tutorialCounter > 0 || Input.GetKey (KeyCode.Space) && tutorialCounter > 0) {
			transform.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
		} else if (tutorialCounter > 0) {
			// The x scale takes the damped value from the previous frame and is then copied to y
			// and z, so the pulse runs one frame behind SmoothDamp.
			transform.localScale = new Vector3(dampedPulse, transform.localScale.y, transform.localScale.z);
			transform.localScale = new Vector3 (transform.localScale.x, transform.localScale.x, transform.localScale.x);
			// PingPong over a length of 1 keeps scalePulse between 1 and about 1.33.
			scalePulse = 1 + Mathf.PingPong (Time.time, 1) / 3;
			dampedPulse = Mathf.SmoothDamp(transform.localScale.x, scalePulse, ref dampVelocity, 1f);
		}
		// This block runs every frame once the count is 0. walkSpeed gains 0.005 per frame, and a
		// new BackToMenu starts each frame; the first one to finish, 2.25 s later, loads the menu.
		if (tutorialCounter == 0) {
			temmie.GetComponent<TemMoveScript> ().walkSpeed += 0.005f;
			StartCoroutine (BackToMenu ());
		}
	}
	IEnumerator BackToMenu ()
	{
		yield return new WaitForSeconds (2.25f);
		SceneManager.LoadScene ("Menu");
	}
}
