/*
 * Spends stored ad credits for coins. Update mirrors the saved "AdsReady" count onto the button
 * and its label every frame. ShowAd, when it has a credit, takes one away from "AdsReady" and adds
 * coinReward to the saved "Coins".
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdScript : MonoBehaviour {
	public int coinReward = 0;
	bool adReady = false;
	public Button adButton;
	public Text adsReadyText;
	void Update () {
		adButton.interactable = true;
		adsReadyText.gameObject.SetActive (true);
		if (PlayerPrefs.GetInt ("AdsReady") > 0) {
			adButton.interactable = true;
			adsReadyText.gameObject.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("AdsReady") == 0) {
			adButton.interactable = false;
			adsReadyText.gameObject.SetActive (false);
		}
		adsReadyText.text = PlayerPrefs.GetInt ("AdsReady") + " ";
	}
	public void ShowAd () {
		if (Advertisement.IsReady () && PlayerPrefs.GetInt ("AdsReady") > 0) {
			Advertisement.Show ();
			PlayerPrefs.SetInt ("AdsReady", PlayerPrefs.GetInt ("AdsReady") - 1);
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + coinReward);
		}
		else if (PlayerPrefs.GetInt ("AdsReady") > 0 && Application.isEditor == true) {
			PlayerPrefs.SetInt ("AdsReady", PlayerPrefs.GetInt ("AdsReady") - 1);
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + coinReward);
		}
	}
}
