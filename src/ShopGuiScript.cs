/*
 * Animates the shop coin counter toward the saved "Coins" total, stepping by 100, 20, 10 or 1 per
 * frame depending on the gap.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopGuiScript : MonoBehaviour {
	public Text CoinText;
	public int coinDisplay = 0;
	void Start () {
		coinDisplay = PlayerPrefs.GetInt ("Coins");
	}
	void Update () {
		// Example: display 0 and coins 250 give delta 250, so the counter adds 20 per frame until
		// the gap is under 100, then 10, then 1. No tier overshoots.
		int delta = PlayerPrefs.GetInt ("Coins")-coinDisplay;
		if (delta <= -500) {
			coinDisplay = coinDisplay - 100;
		}
		if (delta >= 500) {
			coinDisplay = coinDisplay + 100;
		}
		if (delta >= 100 && delta < 500) {
			coinDisplay = coinDisplay + 20;
		}
		if (delta <= -100 && delta > -500) {
			coinDisplay = coinDisplay - 20;
		}
		if (delta >= 20 && delta < 100) {
			coinDisplay = coinDisplay + 10;
		}
		if (delta <= -20 && delta > -100) {
			coinDisplay = coinDisplay - 10;
		}
		if (delta > 0 && delta < 20) {
			coinDisplay = coinDisplay + 1;
		}
		if (delta < 0 && delta > -20) {
			coinDisplay = coinDisplay - 1;
		}
		CoinText.text = " " + coinDisplay;
	}
}
