/*
 * Shows a worn hat or glasses item. Outside "TemShop", Start keeps the object active only if
 * itemID matches the saved "WearingGlasses" or "WearingHat", checked once per scene load. Inside
 * the shop the object stays active, and only its SpriteRenderer is switched each frame, so the
 * preview follows the toggles.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ItemScript : MonoBehaviour {
	private SpriteRenderer spriteRenderer;
	public string itemID;
	public bool glasses;
	void Start()
	{
		if (SceneManager.GetActiveScene ().name != "TemShop") {
			if (glasses == true) {
				if (PlayerPrefs.GetString ("WearingGlasses") == itemID) {
					gameObject.SetActive (true);
				} else {
					gameObject.SetActive (false);
				}
			} else {
				if (PlayerPrefs.GetString ("WearingHat") == itemID) {
					gameObject.SetActive (true);
				} else {
					gameObject.SetActive (false);
				}
			}
		} else {
			// Fetched only in the shop, because that is the only place Update uses it.
			spriteRenderer = GetComponent<SpriteRenderer> ();
		}
	}
	void Update()
	{
		if (SceneManager.GetActiveScene ().name == "TemShop") {
			if (glasses == true) {
				if (PlayerPrefs.GetString ("WearingGlasses") == itemID) {
					spriteRenderer.enabled = true;
				} else {
					spriteRenderer.enabled = false;
				}
			} else {
				if (PlayerPrefs.GetString ("WearingHat") == itemID) {
					spriteRenderer.enabled = true;
				} else {
					spriteRenderer.enabled = false;
				}
			}
		}
	}
}
