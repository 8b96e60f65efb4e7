/*
 * Checks the hidden debug screens and the info mode of the main menu by driving the game through
 * Play's text commands, then reading on-screen texts, the console log, saved PlayerPrefs and which
 * objects are active. Each test starts from Play.Fresh with an empty prefs file and ends with
 * Play.Clean, which fails on any ERROR or EXCEPTION in the log. ToDebug is the shared way in: a
 * one-second wait for the menu, then five debugButton clicks with no pause between them, which the
 * tests expect to load the debug screens.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DebugInfoTests
{
	static void ToDebug()
	{
		// The five clicks run back to back so they count as one gesture, and the last wait lets
		// the loaded screen appear before the caller reads it.
		Play.Run("wait 1", "click debugButton", "click debugButton", "click debugButton", "click debugButton", "click debugButton", "wait 1");
	}

	/// <summary>
	/// Uses activeInHierarchy, so an object that is switched off, or whose parent is switched off,
	/// counts as not shown.
	/// </summary>
	static bool Shown(string name) { return Runtime.GameObjects.Any(g => g.name == name && g.activeInHierarchy); }

	[Fact]
	public void InfoModeTogglesPanelsShowsMetaAndOpensTheLink()
	{
		Play.Fresh();
		Play.Run("wait 1", "click modeInfoButton", "click websiteButton", "click leaderboardButton", "click achievementsButton", "click togglePanelButton");

		Assert.Contains("OpenURL: https://example.com/", Play.Log);
		// Play.Find only searches active objects, so null here means the first toggle click hid
		// the panel that holds the link component.
		Assert.Null(Play.Find<LinkOnClick>());
		Assert.Contains("App version: " + Application.version, Play.Text("mainText"));
		Assert.Contains("App identifier: " + Application.identifier, Play.Text("mainText"));
		Assert.Contains("Connected: True", Play.Text("mainText"));
		Assert.Contains("unlocks: " + PlayerPrefs.GetString("unlocks"), Play.Text("savedData"));
		Play.Run("click togglePanelButton");
		Assert.NotNull(Play.Find<LinkOnClick>());
		// After the second toggle the link panel is back and the meta-info panel is hidden, so the
		// two panels swap rather than both showing.
		Assert.Null(Play.Find<MetaInfoUI>());
		Play.Clean();
	}

	[Fact]
	public void FiveQuickDebugClicksOpenTheStoreTestAndDeviceInfo()
	{
		Play.Fresh();
		ToDebug();
		Play.Run("click buyButton");

		// The store test screen replaces the main menu, so no active NewMainMenuController is
		// left.
		Assert.Null(Play.Find<NewMainMenuController>());
		Assert.Equal("a - False\n", Play.Text("shipList"));
		// Play.Fresh resets UnityPurchasing and nothing is marked paid, so the buy fails as
		// declined; compare the ShipTests case that calls MarkPaidForTest first.
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'a', PurchaseFailureReason: PaymentDeclined", Play.Text("myText"));
		Assert.Equal("You resolution is 1080 x 1920 @ 420", Play.Text("deviceInfo"));
		Play.Clean();
	}

	[Fact]
	public void DebugCanvasShowsBarsAndLogAndItsButtonsClearCaches()
	{
		Play.Fresh();
		// Saves an achievements entry before the debug screen loads, so the clear button has a key
		// to remove.
		PlayerPrefs.SetString("achievements", "{\"achievements\":[\"first\"]}");
		ToDebug();
		Canvas canvas = Play.Find<DebugCanvasUI>().GetComponent<Canvas>();
		// The debug canvas is loaded with its Canvas component off; debugToggleButton turns it on,
		// and a second click turns it off again.
		Assert.False(canvas.enabled);
		Play.Run("click debugToggleButton", "click restorePurchasesButton", "wait 0.5", "tap 540 1760", "click clearAchievementsButton");

		Assert.True(canvas.enabled);
		// More than 20 children shows the frame-time graph kept adding entries while the canvas
		// was shown.
		Assert.True(Play.Find<FrameTimeGraph>().transform.childCount > 20);
		Assert.Equal("\nAttempting restore purchases", Play.Text("nativeLog"));
		Assert.Contains("FIRED UI CLICK ------\nHit something: debugToggleButton\n", Play.Log);
		Assert.False(PlayerPrefs.HasKey("achievements"));
		Play.Run("click debugToggleButton", "click clearPrefsButton");
		Assert.False(canvas.enabled);
		// Turning the canvas off takes clearAchievementsButton out of the active hierarchy along
		// with it.
		Assert.False(Shown("clearAchievementsButton"));
		Assert.False(PlayerPrefs.HasKey("unlocks"));
		Play.Clean();
	}

	[Fact]
	public void CheatUnlocksSignUpAndSubmitRegistersUntilTheReset()
	{
		Play.Fresh();
		ToDebug();
		// Without enough artifacts, the sign-up screen opens locked.
		Assert.True(Shown("lockedScreen"));
		Play.Run("click cheatButton", "click backButton");
		ToDebug();
		// After the cheat and a fresh entry through ToDebug, the count reads 5001.
		Assert.Equal("5001", Play.Text("artifactsCount"));
		// The address contains an @, so submit is enabled, and the 2.5-second wait covers the
		// registration before the finished screen shows.
		Play.Run("type emailInput a@b.c", "click submitButton", "wait 2.5");

		Assert.True(Shown("finishedScreen"));
		Assert.True(SPF.HasAccount());
		// debugResetButton is expected to clear both the account and the artifact count, so the
		// next entry shows the locked screen and 0 again.
		Play.Run("click debugResetButton", "click backButton");
		ToDebug();
		Assert.True(Shown("lockedScreen"));
		Assert.Equal("0", Play.Text("artifactsCount"));
		Play.Clean();
	}

	[Fact]
	public void TooFewOrTooSlowDebugClicksLoadNothing()
	{
		Play.Fresh();
		// Four clicks are one short of the gesture, and the five-second wait lets that count lapse
		// before the next clicks.
		Play.Run("wait 1", "click debugButton", "click debugButton", "click debugButton", "click debugButton", "wait 5");
		// These six clicks are each a second apart, too slow to count as one gesture, so the menu
		// stays and no store test loads.
		for (int i = 0; i < 6; i++) Play.Run("click debugButton", "wait 1");

		Assert.NotNull(Play.Find<NewMainMenuController>());
		Assert.Null(Play.Find<PurchaserTest>());
		Play.Clean();
	}

	[Fact]
	public void EmailWithoutAtKeepsSubmitDisabled()
	{
		Play.Fresh();
		PlayerPrefs.SetInt("artifacts", 5001);
		// Setting artifacts in prefs and restarting lets the game read them at start-up, without
		// going through the cheat button.
		Play.Restart();
		ToDebug();
		// With no @ in the address submit stays non-interactable, so the click command only logs
		// that there is no clickable button.
		Play.Run("type emailInput ab.c", "click submitButton", "wait 2.5");

		Assert.Equal("Please enter a valid email address", Play.Text("hintText"));
		Assert.False(Play.Find<SPFRegisterUI>().submitButton.interactable);
		Assert.Contains("no clickable button submitButton", Play.Log);
		Assert.False(SPF.HasAccount());
		Play.Clean();
	}
}
