/*
 * Drives the main menu and the pause screen through Play's text commands and checks visible titles
 * and texts, saved prefs, and the static state of Game, Sound and Score. Horizontal drag commands
 * flick between pages: the tests expect a drag of 300 to change the page, while 190 each way
 * changes nothing. Several tests call Play.Restart partway through to check that a choice saved in
 * PlayerPrefs, such as the character or the mute setting, survives a new start. Clicks on disabled
 * buttons are checked through the "no clickable button" line that the click command logs.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Takes the last matching object that Runtime.GameObjects lists, active or not.
	/// </summary>
	static GameObject Go(string name) { return Runtime.GameObjects.Last(g => g.name == name); }

	static bool On(string name) { return Runtime.GameObjects.Any(g => g.name == name && g.activeInHierarchy); }

	[Fact]
	public void NextAndFlickStepThroughCharactersKeepingTheChoiceAndProfCannotStart()
	{
		Play.Fresh();
		// A high score saved before Restart is what the menu shows for the first character.
		PlayerPrefs.SetInt("highscore", 1200);
		Play.Restart();
		Play.Run("wait 1");
		Assert.Equal("1200", Play.Text("scoreText"));
		// One flick to the right reaches character 1, Flip, whose timed mode has no best time yet,
		// hence the dashes; the choice is saved at once.
		Play.Run("drag 300", "wait 1");
		Assert.True(On("characterFlipTitle") && On("bestTimeTitle") && On("timeAttackModeTitle"));
		Assert.Equal("------", Play.Text("scoreText"));
		Assert.Equal(1, PlayerPrefs.GetInt("character"));
		// Prof's mode is locked, so the start click is refused and the saved character stays 1:
		// the locked character is not kept as the choice.
		Play.Run("click nextButton", "wait 1", "click startButton", "wait 1");
		Assert.True(On("characterProfTitle") && On("classifiedModeTitle"));
		Assert.Equal("LOCKED", Play.Text("scoreText"));
		Assert.Contains("no clickable button startButton", Play.Log);
		Assert.False(Game.instance.active);
		Assert.Equal(1, PlayerPrefs.GetInt("character"));
		Play.Run("drag -300", "wait 1");
		// Dragging back to Flip and restarting checks that the saved choice reopens on Flip and
		// starts in timed mode.
		Play.Restart();
		Play.Run("wait 1");
		Assert.True(On("characterFlipTitle"));
		Play.Run("click startButton", "wait 1");
		Assert.Equal(Game.GameMode.timed, Game.instance.gameMode);
		Play.Clean();
	}

	[Fact]
	public void ModeButtonsSwapTheSubmenuAndTheBottomButtonActsOnIt()
	{
		Play.Fresh();
		Play.Run("wait 1", "click modeShipsButton", "wait 1");
		Assert.NotNull(Play.Find<ShipSelectSubmenu>());
		Assert.Null(Play.Find<CharacterSelectSubmenu>());
		// The active mode button sits 40 units lower than the others; the third argument is the
		// decimal precision of the float comparison.
		Assert.Equal(-40f, Go("modeShipsButton").transform.localPosition.y, 1);
		Assert.Equal(0f, Go("modeCharactersButton").transform.localPosition.y, 1);
		// On the ships page the bottom button acts on the ship shown, so one flick and a click
		// unlock ship 42.
		Play.Run("drag 300", "wait 1", "click buyUnlockEquipButton", "wait 1");
		Assert.True(Unlocks.IsUnlocked("42"));
		Play.Run("click modeLeaderboardsButton", "wait 1");
		Assert.NotNull(Play.Find<LeaderboardsSubmenu>());
		Assert.Equal(-40f, Go("modeLeaderboardsButton").transform.localPosition.y, 1);
		Assert.Equal(0f, Go("modeShipsButton").transform.localPosition.y, 1);
		Play.Run("click modeInfoButton", "wait 1", "click modeShipsButton", "wait 1");
		Assert.Null(Play.Find<InfoSubmenu>());
		Assert.NotNull(Play.Find<ShipSelectSubmenu>());
		Play.Run("click modeCharactersButton", "wait 1");
		Assert.NotNull(Play.Find<CharacterSelectSubmenu>());
		// Counting every object, active or not, shows that each mode switch destroys the old
		// submenu clone instead of stacking a new one on top.
		Assert.Equal(1, Runtime.GameObjects.Count(g => g.name.EndsWith("Submenu(Clone)")));
		Play.Clean();
	}

	[Fact]
	public void MuteButtonMutesBothAndIsKeptWhilePauseButtonsToggleEachAlone()
	{
		Play.Fresh();
		Play.Run("wait 1", "click soundMuteButton", "wait 1");
		// The single menu mute button sets both the sound and the music mutes and shows the cross,
		// and after Restart all three hold again.
		Assert.True(Sound.instance.soundMuted && Sound.instance.musicMuted && On("soundMuteCross"));
		Play.Restart();
		Play.Run("wait 1");
		Assert.True(Sound.instance.soundMuted && Sound.instance.musicMuted && On("soundMuteCross"));
		Play.Run("click soundMuteButton", "wait 1");
		Assert.False(Sound.instance.soundMuted || Sound.instance.musicMuted || On("soundMuteCross"));
		// Muted again before the start, the game spawns no sound-effect clone and keeps the
		// rotation loop below 0.2 volume.
		Play.Run("click soundMuteButton", "click startButton", "wait 0.1");
		Assert.False(On("Sound Effect(Clone)"));
		Assert.True(Sound.instance.rotationLoop.volume < 0.2f);
		// In the pause screen the sound and music buttons toggle separately: unmuting sound leaves
		// music muted, with only the music cross shown.
		Play.Run("click pauseButton", "wait 1", "click soundButton", "wait 1");
		Assert.False(Sound.instance.soundMuted);
		Assert.True(Sound.instance.musicMuted && On("musicCross") && !On("soundCross"));
		Play.Run("click musicButton", "click pauseButton", "wait 1");
		Assert.True(Sound.instance.rotationLoop.isPlaying && Sound.instance.rotationLoop.volume > 0.45f);
		Play.Run("tap", "wait 0.1");
		Assert.False(Sound.instance.musicMuted);
		Assert.True(On("Sound Effect(Clone)"));
		AudioSource music = Play.Find<MusicSequencer>().GetComponent<AudioSource>();
		Assert.Equal("track 1", music.clip.name);
		// Two time-multiplier increases move the music sequencer on to its second track, played at
		// full volume.
		Score.IncreaseTime();
		Score.IncreaseTime();
		Play.Run("wait 0.1");
		Assert.Equal("track 2", music.clip.name);
		Assert.Equal(1, music.volume);
		Play.Clean();
	}

	[Fact]
	public void PauseStopsTheClockAndQuitOrQuickRestartAskFirst()
	{
		Play.Fresh();
		// A tap while paused must not launch the ship: the time scale stays 0 and the player stays
		// in orbit.
		Play.Run("wait 1", "click startButton", "wait 1", "click pauseButton", "wait 1", "tap", "wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(Game.PlayerMode.orbit, Game.instance.playerMode);
		Assert.True(On("pausedText") && On("optionsScreen"));
		Play.Run("click pauseButton", "wait 1");
		Assert.True(Time.timeScale > 0);
		Assert.False(On("pausedText"));
		Play.Run("click pauseButton", "wait 1", "click quitButton", "wait 1");
		Assert.Equal("QUIT TO MENU?", Play.Text("quitQuestion"));
		// Cancel closes only the confirm dialog and leaves the options screen open.
		Play.Run("click cancelButton", "wait 1");
		Assert.True(On("optionsScreen") && !On("confirmDialog"));
		Play.Run("click quitButton", "click confirmButton", "wait 2");
		Assert.NotNull(Play.Find<NewMainMenuController>());
		Assert.False(Game.instance.active);
		// Quick restart asks its own question, and confirming starts a new game straight away,
		// without the menu and with time running.
		Play.Run("click startButton", "wait 1", "click pauseButton", "wait 1", "click quickRestartButton", "wait 1");
		Assert.Equal("RESTART?", Play.Text("restartQuestion"));
		Play.Run("click confirmButton", "wait 2");
		Assert.True(Game.instance.active);
		Assert.Null(Play.Find<NewMainMenuController>());
		Assert.True(Time.timeScale > 0);
		Play.Clean();
	}

	[Fact]
	public void ADragShortOfAQuarterOfThePanelChangesNothing()
	{
		Play.Fresh();
		// Drags of 190 are expected to fall short of a quarter of the panel, so Vivi stays shown
		// and the current character stays 0.
		Play.Run("wait 1", "drag 190", "wait 1", "drag -190", "wait 1");
		Assert.True(On("characterViviTitle"));
		Assert.Equal(0, Character.Current());
		Play.Clean();
	}

	[Fact]
	public void PausingOnceDeadDoesNothing()
	{
		Play.Fresh();
		Play.Run("wait 1", "click startButton", "wait 1");
		// With no lives left, the flight that follows the tap ends the game, and the three-second
		// wait lets the death finish.
		Score.lives = 0;
		Play.Run("tap", "wait 3");
		Assert.Equal(Game.PlayerMode.dead, Game.instance.playerMode);
		Play.Run("click pauseButton", "wait 1");
		// The pause button can still be clicked, since the log has no refusal, but once the player
		// is dead the click neither pauses the clock nor shows the paused text.
		Assert.DoesNotContain("no clickable", Play.Log);
		Assert.False(Clock.instance.paused);
		Assert.False(On("pausedText"));
		Play.Clean();
	}
}
