/*
 * Keeps a shop toggle in step with the saved hat or glasses choice. Update sets the toggle each
 * frame from "WearingGlasses" or "WearingHat", and Clicked saves this item's ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnabledDisplayScript : MonoBehaviour {
	public bool glasses = false;
	public string itemID;
	void Update () {
		if (itemID == "None" && !PlayerPrefs.HasKey ("WearingGlasses") && glasses) {
			GetComponent<Toggle> ().isOn = true;
		}
		if (itemID == "None" && !PlayerPrefs.HasKey ("WearingHat") && !glasses) {
			GetComponent<Toggle> ().isOn = true;
		}
		if (glasses == true) {
			if (PlayerPrefs.GetString ("WearingGlasses") == itemID) {
				GetComponent<Toggle> ().isOn = true;
			} else {
				GetComponent<Toggle> ().isOn = false;
			}
		} else {
			if (PlayerPrefs.GetString ("WearingHat") == itemID) {
				GetComponent<Toggle> ().isOn = true;
			} else {
				GetComponent<Toggle> ().isOn = false;
			}
		}
	}

	/// <summary>
	/// Clicked writes only when the toggle is on, so unchecking saves nothing. Update then turns
	/// the toggle back on from the unchanged saved value.
	/// </summary>
	public void Clicked ()
	{
		if (glasses) {
			if (GetComponent<Toggle> ().isOn) {
				PlayerPrefs.SetString ("WearingGlasses", itemID);
			}
		} else {
			if (GetComponent<Toggle> ().isOn) {
				PlayerPrefs.SetString ("WearingHat", itemID);
			}
		}
	}
}
