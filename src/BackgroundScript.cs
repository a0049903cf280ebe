/*
 * Moves a background with the "Main Camera" for parallax, by texture offset or by position, scaled
 * by scrollSpeed.
 */
using UnityEngine;

public class BackgroundScript : MonoBehaviour {
	Vector3 startPos;
	public bool textureScroll = false;
	GameObject cam;
	Vector2 offset;
	public float scrollSpeed;
	Renderer renderer;
	void Start ()
	{
		cam = GameObject.Find ("Main Camera");
		startPos = transform.position;
		renderer = GetComponent<Renderer> ();
	}
	void Update ()
	{
		if (textureScroll) {
			offset = new Vector2 (cam.transform.position.x * scrollSpeed, renderer.material.mainTextureOffset.y);
			renderer.material.mainTextureOffset = offset;
		} else {
			// The offset is measured from camera x of 7. At x = 7 the object sits at its start
			// position; with scrollSpeed 0.5 and the camera at 17, it moves 5 units right.
			transform.position = new Vector3 (startPos.x + (cam.transform.position.x - 7) * scrollSpeed, transform.position.y, transform.position.z);
		}
	}
}
