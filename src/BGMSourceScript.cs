/*
 * Each frame sets the attached audio source's volume from "AudioDisabled": 0 gives full volume,
 * and any other value gives silence.
 */
using UnityEngine;
[RequireComponent (typeof(AudioSource))]
public class BGMSourceScript : MonoBehaviour {
	AudioSource audioSource;
	void Start ()
	{
		audioSource = GetComponent<AudioSource> ();
	}
	void Update()
	{
		if (PlayerPrefs.GetInt ("AudioDisabled") == 0) {
			audioSource.volume = 1;
		} else {
			audioSource.volume = 0;
		}
	}
}
