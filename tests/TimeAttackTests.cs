/*
 * Plays the timed mode of the second character, Flip, automatically and checks its countdown,
 * timer, pause, respawn after a death, end after the planets are reached, best time and star
 * reward. Aimed predicts where the next planet up will be when the ship, flying along its heading
 * at 6 units per second, reaches it. LandUntilTheEnd taps only when that prediction lies within
 * half the planet's radius of the flight line, and otherwise steps about one frame at 60 frames
 * per second. The loop is capped at 7200 steps, so a run that never ends cannot hang the test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TimeAttackTests
{
	/// <summary>The ray from the ship along its heading passes near where the next planet up will be when the ship gets there.</summary>
	static bool Aimed()
	{
		Transform ship = Game.instance.player.transform;
		float y = Game.instance.currentPlanet.transform.position.y;
		Planet next = PlanetSpawner.instance.planetParent.Cast<Transform>().Select(t => t.GetComponent<Planet>())
			.Where(p => p != null && p.transform.position.y > y + 1).OrderBy(p => p.transform.position.y).FirstOrDefault();
		if (next == null) return false;
		// The travel time is the distance along the heading at 6 units per second; a planet 3
		// units ahead gives 0.5.
		float time = Vector3.Dot(next.transform.position - ship.position, ship.up) / 6f;
		Vector3 to = next.transform.position + Vector3.right * next.scrollingSpeed * time - ship.position;
		// This is the distance of the shifted planet from the heading line, for example an offset
		// of (1, 3, 0) with the ship facing up gives 1; a time of 0 or less rejects planets behind
		// the ship.
		return time > 0 && (to - ship.up * Vector3.Dot(to, ship.up)).magnitude < next.radius * 0.5f;
	}

	static void LandUntilTheEnd()
	{
		// 60 times 120 steps of about 1/60 second each is roughly two minutes of play.
		for (int i = 0; i < 60 * 120 && Game.instance.playerMode != Game.PlayerMode.dead; i++)
		{
			Play.Run(Game.instance.playerMode == Game.PlayerMode.orbit && Aimed() ? "tap" : "wait 0.0167");
		}
	}

	[Fact]
	public void FlipRacesTenPlanetsAndTheMenuShowsTheBestTime()
	{
		Play.Fresh();
		Play.Run("wait 1", "click nextButton");
		Assert.Equal("FLIP", Play.Text("characterFlipTitle"));
		Assert.Equal("------", Play.Text("scoreText"));
		Play.Run("click startButton", "wait 0.6");
		Assert.Equal(Game.GameMode.timed, Game.instance.gameMode);
		Assert.Equal("3", Play.Text("startText"));
		Play.Run("wait 1");
		Assert.Equal("2", Play.Text("startText"));
		int planets = PlanetSpawner.instance.planetParent.childCount;
		// A tap during the countdown does not launch: the player stays in orbit, the timer is
		// still 0, and two more planets have been spawned.
		Play.Run("wait 1", "tap");
		Assert.Equal("1", Play.Text("startText"));
		Assert.Equal(planets + 2, PlanetSpawner.instance.planetParent.childCount);
		Assert.Equal(Game.PlayerMode.orbit, Game.instance.playerMode);
		Assert.Equal(0f, Game.instance.timer);
		Play.Run("wait 1.2");
		Assert.Equal("LAUNCH!", Play.Text("startText"));
		Assert.Equal("0/10 PLANETS", Play.Text("planetsReached"));
		// After LAUNCH the timer has run for 0.1 to 0.5 seconds, and the on-screen text is its
		// converted form.
		Assert.InRange(Game.instance.timer, 0.1f, 0.5f);
		Assert.Equal(Game.ConvertFloatToTime(Game.instance.timer), Play.Text("countdownTimer"));

		Play.Run("click pauseButton");
		float paused = Game.instance.timer;
		Play.Run("wait 1");
		// While paused the timer does not advance at all.
		Assert.Equal(paused, Game.instance.timer);
		Play.Run("click pauseButton");

		GameObject planet = Game.instance.currentPlanet;
		while (Game.instance.player.transform.up.y > -0.8f) Play.Run("wait 0.0167");
		Play.Run("tap", "wait 1");
		Assert.Contains("died in timed", Play.Log);
		Assert.Equal(Game.PlayerMode.orbit, Game.instance.playerMode);
		Assert.Same(planet, Game.instance.currentPlanet);
		Assert.InRange((Game.instance.player.transform.position - planet.transform.position).magnitude, 0.2f, 1.2f);
		// A death in timed mode is logged and puts the ship back in orbit around the same planet
		// with lives still at 3.
		Assert.Equal(3, Score.lives);

		LandUntilTheEnd();
		Assert.InRange(Score.planets, 10, 11);
		float best = PlayerPrefs.GetFloat("besttime");
		// The best time lies between the timer at the pause and the final timer, since the run
		// went on after the pause.
		Assert.InRange(best, paused, Game.instance.timer);
		Assert.Equal("FINAL TIME\n" + Game.ConvertFloatToTime(best), Play.Text("planetsText"));
		Assert.Equal("+ " + Score.GetStarsFromTime(best), Play.Text("starsText"));
		// The stars earned for the time are added to the balance the fresh player starts with.
		Assert.Equal(888888888 + Score.GetStarsFromTime(best), Stars.GetCurrent());

		Play.Run("wait 5");
		Assert.NotNull(Play.Find<NewMainMenuController>());
		Assert.Equal("FLIP", Play.Text("characterFlipTitle"));
		Assert.Equal(Game.ConvertFloatToTime(best), Play.Text("scoreText"));
		Play.Clean();
	}

	[Fact]
	public void ASlowerRunKeepsTheBestTime()
	{
		Play.Fresh();
		// A saved best of 3 seconds cannot be beaten, so it is kept and shown as 00:03:00.
		PlayerPrefs.SetFloat("besttime", 3f);
		Play.Run("wait 1", "click nextButton", "click startButton", "wait 4");
		LandUntilTheEnd();
		Assert.Equal(Game.PlayerMode.dead, Game.instance.playerMode);
		Assert.False(Score.wasHighScore);
		Play.Run("wait 5");
		Assert.Equal(3f, PlayerPrefs.GetFloat("besttime"));
		Assert.Equal("00:03:00", Play.Text("scoreText"));
		Play.Clean();
	}

	[Theory]
	[InlineData(0f, 500)]
	[InlineData(105f, 143)]
	[InlineData(600f, 25)]
	public void StarsFromTimeEaseFrom500At30SecondsTo25At180(float time, int stars)
	{
		// Times of 30 seconds or less give 500 and times of 180 or more give 25; 105 seconds,
		// halfway between, gives 143 rather than the linear midpoint of 262.5.
		Assert.Equal(stars, Score.GetStarsFromTime(time));
	}
}
