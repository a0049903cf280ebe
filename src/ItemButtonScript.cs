using UnityEngine;
using UnityEngine.UI;

public class ItemButtonScript : MonoBehaviour
{
    /** Set to true if the item is a pair of glasses and for it to display on the glasses selection display on the character creator
     */
    public bool glasses;

    /** Item ID for PlayerPrefs
     */
    public string itemID;

    /** Cost of the item
     */
    public int coinCost;

    /** UI element that shows if the item is already bought and enabled
     */
    public Toggle enabledDisplay;
    /// <summary>
    /// Toggle state and the owned marker are re-read from PlayerPrefs every frame, so a purchase
    /// shows up on the next frame without a separate refresh.
    /// </summary>
    void Update()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a player with no saved coins has zero
        // coins and an item never bought reads as not owned.
        if (PlayerPrefs.GetInt("Coins") < coinCost || PlayerPrefs.GetInt(itemID) == 1) //disables toggle button if you don't have enough money
        {
            GetComponent<Toggle>().enabled = false;
            GetComponent<Toggle>().isOn = true;
        }
        else if (PlayerPrefs.GetInt("Coins") >= 1000 || PlayerPrefs.GetInt(itemID) == 0)
        {
            GetComponent<Toggle>().enabled = true;
            GetComponent<Toggle>().isOn = false;
        }
        if (PlayerPrefs.GetInt(itemID) == 1) //if the item is bought
        {
            enabledDisplay.gameObject.SetActive(true);
        }
        else
        {
            enabledDisplay.gameObject.SetActive(false);
        }
    }
    public void BuyItem(bool newIsOn) //called when the button is clicked
    {
        if (!newIsOn && PlayerPrefs.GetInt(itemID) == 0 && PlayerPrefs.GetInt("Coins") >= coinCost && GetComponent<Toggle>().isOn)
        {
            // Coins are deducted and the item is marked owned together, so the owned check in
            // Update locks the button from then on.
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - coinCost);
            PlayerPrefs.SetInt(itemID, 1);
        }
    }
}
