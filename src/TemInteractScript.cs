/*
 * Handles the player's hits and death. FixedUpdate updates the score, the coin multiplier timer
 * and the coin label, and casts two forward rays to detect running into ground. Trigger contacts
 * collect coins and multiplier pickups or hit spikes. Die saves a high score or flags the GUI
 * script, adds an ad credit, stops the music and lets physics throw the body. isDead is copied to
 * the movement script and read by the camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class TemInteractScript : MonoBehaviour {
	public bool isDead;
	public GameObject temMoveObj;
	Rigidbody2D rb2d;
	public GameObject mover;
	public Text coinText;
	public GameObject guiObject;
	public Text scoreText;
	AudioSource audioSource;
	public AudioClip deadSound;
	public AudioClip crunchSound;
	public AudioClip powerupSound;
	public AudioSource BGMSource;
	public float inviFrames;
	public LayerMask groundMask;
	RaycastHit2D checkRayDown;
	RaycastHit2D checkRayUp;
	float checkDistance;
	public float time;
	public int adMax;
	Animator anim;
	int coinMultiplier;
	int doubleCoinTimer = 0;
	public float gameRunSpeed = 1f;
	void Start () 
	{
		anim = GetComponent<Animator> ();
		rb2d = GetComponent<Rigidbody2D> ();
		audioSource = GetComponent<AudioSource> ();
		// Kinematic while alive, so physics does not move the body; Die switches it back to
		// dynamic.
		rb2d.isKinematic = true;
	}
	void FixedUpdate () 
	{
		if (!isDead) {
			if (scoreText != null) {
				scoreText.text = "Score: " + Mathf.Floor (Time.timeSinceLevelLoad);
			}
			// The timer counts FixedUpdate steps, and at 0 the multiplier drops back to 1. This
			// also lifts coinMultiplier from its default of 0 on the first step. At a 0.02 s step,
			// 275 steps is 5.5 s.
			if (doubleCoinTimer > 0)
				doubleCoinTimer--;
			else
				coinMultiplier = 1;
		}
		time = Time.timeSinceLevelLoad;
		checkRayDown = Physics2D.Raycast (new Vector2 (mover.GetComponent<TemMoveScript> ().transform.position.x+0.25f,
			mover.GetComponent<TemMoveScript> ().transform.position.y - 0.3f),
			Vector2.right, 100f, groundMask);
		Debug.DrawRay (new Vector2 (mover.GetComponent<TemMoveScript> ().transform.position.x + 0.25f,
			mover.GetComponent<TemMoveScript> ().transform.position.y - 0.3f),
			Vector2.right, Color.red);
		checkRayUp = Physics2D.Raycast (new Vector2 (mover.GetComponent<TemMoveScript> ().transform.position.x+0.25f,
			mover.GetComponent<TemMoveScript> ().transform.position.y + 0.3f),
			Vector2.right, 100f, groundMask);
		Debug.DrawRay (new Vector2 (mover.GetComponent<TemMoveScript> ().transform.position.x + 0.25f,
			mover.GetComponent<TemMoveScript> ().transform.position.y + 0.3f),
			Vector2.right, Color.red);
		// A missing ray reports distance 0, so the collider checks below must require both hits.
		// Death needs both rays to hit and the nearer hit to be under 0.5 units.
		checkDistance = Mathf.Min (checkRayDown.distance, checkRayUp.distance);
		if (checkDistance < 0.5 && checkRayDown.collider != null 
			&& checkRayUp.collider != null && !isDead) {
			Die ();
		}
		if (inviFrames > 0) {
			inviFrames = inviFrames - 1;
		}
		if (isDead == true) {
			mover.GetComponent<TemMoveScript> ().isDead = true;
		}
		if (coinText != null) {
			if (coinMultiplier == 1)
				coinText.text = " " + PlayerPrefs.GetInt ("Coins");
			else
				coinText.text = " " + PlayerPrefs.GetInt ("Coins") + "<size=100><b><color=#ffff00ff> x " + coinMultiplier + " !" + "</color></b></size>";
		}
	}
	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.CompareTag ("Spike") && !isDead) {
			Die ();
		}
		if (other.gameObject.CompareTag ("DoubleCoins") && !isDead) {
			// Multipliers stack: a double followed by a quadruple within the timer gives x8, and
			// the timer restarts at 325.
			coinMultiplier = coinMultiplier * 2;
			doubleCoinTimer = 275;
			other.gameObject.SetActive (false);
			audioSource.PlayOneShot (powerupSound, 1f);
		}
		if (other.gameObject.CompareTag ("QuadripleCoins") && !isDead) {
			coinMultiplier = coinMultiplier * 4;
			doubleCoinTimer = 325;
			other.gameObject.SetActive (false);
			audioSource.PlayOneShot (powerupSound, 1f);
		}
		if (other.gameObject.CompareTag ("Coin") && !isDead) {
			audioSource.PlayOneShot (crunchSound, 1f);
			other.gameObject.SetActive (false);
			// Coins are saved straight to PlayerPrefs, so with x4 each coin adds 4.
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + coinMultiplier);
		}
	}
	void Die ()
	{
		// Death is ignored while inviFrames is above 0; FixedUpdate lowers it by 1 per step.
		if (inviFrames == 0) {
			transform.localScale = new Vector3 (-1, 1, 1);
			rb2d.angularVelocity = -1080;
			// The score is whole seconds since the level loaded. A new best goes to the highscore
			// scene, and in that case dead is not set on the GUI script.
			if ((int)Mathf.Abs(Time.timeSinceLevelLoad) > PlayerPrefs.GetInt ("HighScore")) {
				PlayerPrefs.SetInt ("HighScore", (int)Mathf.Abs (Time.timeSinceLevelLoad));
				guiObject.GetComponent<GuiScript> ().NewHighscore ();
			} else {
				guiObject.GetComponent<GuiScript> ().dead = true;
			}
			anim.SetBool ("Dead", true);
			transform.localScale = new Vector3 (-1*transform.localScale.x, transform.localScale.y, transform.localScale.z);
			// An ad credit is earned only by runs of at least 5 s, and the total is capped at
			// adMax.
			if (Time.timeSinceLevelLoad >= 5f && PlayerPrefs.GetInt ("AdsReady") < adMax) {
				PlayerPrefs.SetInt ("AdsReady", PlayerPrefs.GetInt ("AdsReady") + 1);
			}
			BGMSource.Stop ();
			audioSource.PlayOneShot (deadSound, 1f);
			isDead = true;
			rb2d.isKinematic = false;
			// If the player is below y = 0, the now-dynamic body is given an upward velocity of
			// 15.
			if (mover.GetComponent<TemMoveScript>().transform.position.y < 0)
				rb2d.velocity = new Vector2 (rb2d.velocity.x, 15);
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins"));
		}
	}
}
