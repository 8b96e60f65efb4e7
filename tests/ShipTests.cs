/*
 * Checks buying, unlocking and equipping ships in the menu's ships mode, both with stars and
 * through a store purchase. ShipsModeWithStars gives each test a fresh player whose star count is
 * written to prefs before Play.Restart, so the game reads it at start-up. ShipFlown reads the name
 * of the ship model under the player object. Restarts partway through check that an unlock, the
 * spent stars and the equipped ship are kept, and the last test deletes every pref to show that a
 * paid ship is found again through the store.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShipTests
{
	/// <summary>A new player whose saved prefs hold this many stars, in the ships mode of the menu.</summary>
	static void ShipsModeWithStars(int stars)
	{
		Play.Fresh();
		PlayerPrefs.SetInt("stars", stars);
		Play.Restart();
		Play.Run("wait 1", "click modeShipsButton", "wait 0.5");
	}

	static string ShipFlown()
	{
		// The ship model is expected as the player's first child, named after its prefab with
		// (Clone).
		return Game.instance.player.transform.GetChild(0).name;
	}

	[Fact]
	public void UnlockingAShipCostsItsStarsAndTheNextGameFliesIt()
	{
		ShipsModeWithStars(1000);
		Play.Run("drag 300", "wait 1");
		Assert.Equal("COMET", Play.Text("shipTitle"));
		Assert.Equal("500", Play.Text("starPrice"));
		Assert.Equal("UNLOCK", Play.Text("unlockTitle"));
		Play.Run("click buyUnlockEquipButton", "wait 1");
		Assert.Equal("500", Play.Text("starsText"));
		Assert.Equal("EQUIP", Play.Text("equipTitle"));
		Play.Clean();

		// The restart checks that the unlock, the 500 spent stars and the equipped Comet were all
		// saved.
		Play.Restart();
		Play.Run("wait 1", "click modeShipsButton", "wait 0.5");
		Assert.Equal("500", Play.Text("starsText"));
		Assert.Equal("2/4", Play.Text("unlockedText"));
		Assert.Equal("42", Unlocks.currentShipID);
		Assert.Equal("Comet(Clone)", ShipFlown());

		// Clicking the bottom button again equips ship 41 instead, and the started game keeps
		// flying it.
		Play.Run("click buyUnlockEquipButton", "wait 0.5");
		Assert.Equal("41", Unlocks.currentShipID);
		Assert.Equal("Skiploop(Clone)", ShipFlown());
		Play.Run("click startButton", "wait 2");
		Assert.True(Game.instance.active);
		Assert.Equal("Skiploop(Clone)", ShipFlown());
		Play.Clean();
	}

	[Fact]
	public void TooFewStarsOrAnUnpaidPurchaseUnlocksNothing()
	{
		ShipsModeWithStars(499);
		Play.Run("drag 300", "wait 1", "click buyUnlockEquipButton");
		// Right after the refused unlock the star text is turned off, and two seconds later it is
		// back with the count unchanged at 499.
		Assert.False(Play.Find<NewMainMenuController>().starsText.enabled);
		Play.Run("wait 2");
		Assert.True(Play.Find<NewMainMenuController>().starsText.enabled);
		Assert.Equal("499", Play.Text("starsText"));
		Assert.False(Unlocks.IsUnlocked("42"));
		Assert.Equal("UNLOCK", Play.Text("unlockTitle"));

		Play.Run("click nextButton", "click nextButton", "wait 1");
		Assert.Equal("STAR CRUISER", Play.Text("shipTitle"));
		Assert.Equal("$0.99", Play.Text("IAPPrice"));
		// Play.Fresh resets the store and nothing is marked paid, so this purchase fails and both
		// the locked ship and the equipped ship stay as they were.
		Play.Run("click buyUnlockEquipButton", "wait 1");
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'a'", Play.Log);
		Assert.False(Unlocks.IsUnlocked("44"));
		Assert.Equal("BUY NOW", Play.Text("buyNowTitle"));
		Assert.Equal("41", Unlocks.currentShipID);
		Assert.Equal("499", Play.Text("starsText"));
		Play.Clean();
	}

	[Fact]
	public void APaidPurchaseUnlocksTheShipAndANewStartFindsItsReceipt()
	{
		ShipsModeWithStars(0);
		// Marking product a as paid before the click makes the purchase succeed, and it unlocks
		// ship 44.
		UnityPurchasing.MarkPaidForTest("a");
		Play.Run("click nextButton", "wait 1", "click buyUnlockEquipButton", "wait 1");
		Assert.True(Unlocks.IsUnlocked("44"));
		Assert.Equal("EQUIP", Play.Text("equipTitle"));
		Play.Run("click buyUnlockEquipButton", "wait 0.5");
		Assert.Equal("Star Cruiser(Clone)", ShipFlown());
		Play.Clean();

		// After every pref is deleted, the restart still finds ship 44 unlocked, so the unlock is
		// rebuilt from the store rather than from prefs.
		PlayerPrefs.DeleteAll();
		Play.Restart();
		Assert.True(Unlocks.IsUnlocked("44"));
		Play.Clean();
	}
}
