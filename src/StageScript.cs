/*
 * Destroys this stage once its x reaches that of the object named "Deleterx", which is looked up
 * at Start.
 */
using UnityEngine;

public class StageScript : MonoBehaviour {
	public GameObject deleter;
	void Start () 
	{
		deleter = GameObject.Find ("Deleterx");
	}

	void Update () 
	{
		if (transform.position.x <= deleter.transform.position.x) {
			Destroy (gameObject);
		}
	}
}
