/*
 * Spawns level stages ahead of the player. When this generator falls behind generationPoint, it
 * steps forward by the previous stage's width plus distance and instantiates a random entry of
 * stages. The width array holds the matching length for each stage.
 */
using UnityEngine;

public class PlatformGeneratorScript : MonoBehaviour {
	public bool allowRepeat;
	public GameObject[] stages;
	public float[] width;
	public Transform generationPoint;
	float lastWidth = 0;
	public float distance;
	int rng = 0;
	int lastRNG = 0;
	void Start ()
	{
		// The first step uses a width of 11.
		lastWidth = 11;
	}
	void Update () 
	{
		if (transform.position.x < generationPoint.position.x) {
			transform.position = new Vector3 (transform.position.x + lastWidth + distance,
				transform.position.y, transform.position.z);
			if (!allowRepeat) {
				// Redraws until the index differs from the last one, so this path needs at least
				// two stages. Because rng and lastRNG both start at 0, index 0 cannot be the first
				// pick.
				while (rng == lastRNG) {
					rng = Random.Range (0, stages.Length);
				}
			} else {
				rng = Random.Range (0, stages.Length);
			}
			for (int i = 0; i <= stages.Length - 1; i++) {
				if (i == rng) {
					lastWidth = width [i];
					Instantiate (stages [i], transform.position, Quaternion.identity);
				}
			}
			lastRNG = rng;
		}
	}
}
