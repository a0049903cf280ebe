/*
 * Smoothly follows the player object horizontally in FixedUpdate, leading it by an amount that
 * grows with the screen's aspect ratio. After death it keeps drifting at the last walk speed it
 * read.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
	float resCalc;
	float temX;
	float temSpeed;
	public GameObject temmie;
	public GameObject temmieMove;
	public float smoothing;
	float camTarget;
	float xV;
	void Start () 
	{
		camTarget = transform.position.x;
		resCalc = Screen.width / (Screen.height * 1f);
	}
	void FixedUpdate () {
		transform.position = new Vector3 (Mathf.SmoothDamp (transform.position.x, camTarget, ref xV, smoothing), transform.position.y, transform.position.z);
		// Until the player passes x = -2, the target stays at the camera's starting x.
		if (temmie.transform.position.x > -2 && !temmie.GetComponent<TemInteractScript> ().isDead) {
			temSpeed = temmieMove.GetComponent<TemMoveScript> ().walkSpeed;
			temX = temmie.transform.position.x;
			// On a 16:9 screen resCalc is about 1.78, so the target is temX + 8 + 8.9 - 9, about
			// 7.9 units ahead.
			camTarget = temX + 8 + resCalc * 5 - 9;
			// Smoothing shrinks by 0.0001 per step and never drops below 0, so the follow tightens
			// as the run goes on.
			smoothing = Mathf.Clamp (smoothing - 0.0001f, 0, float.MaxValue);
		} else if (temmie.GetComponent<TemInteractScript> ().isDead) {
			camTarget = camTarget + temSpeed;
		}
	}
}
