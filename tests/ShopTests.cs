/*
 * Checks the shop: buying takes the cost once and only when it is affordable, and the shown coins
 * roll down to the new total. It also covers wearing owned items and seeing them on the preview
 * and in the game, and leaving for the menu with Back or escape.
 */
using UnityEngine;
using Xunit;

public class ShopTests : SceneTest {
	[Fact]
	public void CoinsRollDownToTheTotalAfterAPurchase ()
	{
		PlayerPrefs.SetInt ("Coins", 300);
		Play.Begin ("TemShop");
		Assert.Contains ("Coins: \" 300\"", Play.Screen ());
		// A crown costs 100, but the label counts down from 300 through 280, 270 and 209 before
		// settling on 200.
		Assert.Contains ("Coins: \" 280\"", Do ("press Buy Crown"));
		Assert.Contains ("Coins: \" 270\"", Do ("wait 0.02"));
		Assert.Contains ("Coins: \" 209\"", Do ("wait 0.14"));
		Assert.Contains ("Coins: \" 200\"", Do ("wait 1"));
	}

	[Fact]
	public void BuyingTakesTheCostOnceAndOnlyWhenAffordable ()
	{
		PlayerPrefs.SetInt ("Coins", 99);
		Play.Begin ("TemShop");
		// With 99 coins the press is refused and nothing is taken.
		Assert.Contains ("[Buy Crown] on, disabled", Do ("press Buy Crown"));
		Assert.Equal (99, PlayerPrefs.GetInt ("Coins"));
		PlayerPrefs.SetInt ("Coins", 100);
		// The button becomes enabled within one step of the coins reaching 100.
		Assert.Contains ("[Buy Crown] off", Do ("wait 0.02"));
		Do ("press Buy Crown");
		Assert.Equal (0, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Crown"));
		PlayerPrefs.SetInt ("Coins", 500);
		// Once the crown is owned it stays disabled even with 500 coins, so it cannot be bought
		// twice.
		Assert.Contains ("[Buy Crown] on, disabled", Do ("wait 0.02"));
	}

	[Fact]
	public void ABoughtItemIsWornAndShownOnThePreview ()
	{
		PlayerPrefs.SetInt ("Crown", 1);
		Play.Begin ("TemShop");
		var screen = Play.Screen ();
		Assert.Contains ("[No hat] on", screen);
		Assert.Contains ("[No glasses] on", screen);
		Assert.Contains ("[Wear Crown] off", screen);
		// Only owned items get a wear button, so there is none for the shades.
		Assert.DoesNotContain ("Wear Shades", screen);
		Assert.DoesNotContain ("Crown at", screen);
		screen = Do ("press Wear Crown");
		// Choosing a hat saves its name, and No hat saves the string None.
		Assert.Equal ("Crown", PlayerPrefs.GetString ("WearingHat"));
		Assert.Contains ("Crown at", screen);
		Assert.Contains ("[No hat] off", screen);
		Assert.DoesNotContain ("Crown at", Do ("press No hat"));
		Assert.Equal ("None", PlayerPrefs.GetString ("WearingHat"));
	}

	[Fact]
	public void TheRunnerWearsOnlyTheWornItemsInTheGame ()
	{
		PlayerPrefs.SetString ("WearingHat", "Crown");
		PlayerPrefs.SetString ("WearingGlasses", "None");
		Play.Begin ("Game");
		Assert.Contains ("Crown at", Play.Screen ());
		// Only the hat set in prefs is drawn on the runner in the game.
		Assert.DoesNotContain ("Shades at", Play.Screen ());
	}

	[Theory]
	[InlineData ("press Back")]
	[InlineData ("escape")]
	public void BackAndEscapeReturnToTheMenu (string command)
	{
		Play.Begin ("TemShop");
		Do (command, "wait 0.2");
		// Both commands fade out first and reach the menu between 0.2 and 0.26 s.
		Assert.Equal ("TemShop", Scene);
		Do ("wait 0.06");
		Assert.Equal ("Menu", Scene);
	}
}
