using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ClassicTests
{
	static Transform Ship { get { return Game.instance.player.transform; } }

	/// <summary>The planets above the one the ship orbits, nearest first.</summary>
	static Transform[] Ahead()
	{
		float y = Game.instance.currentPlanet.transform.position.y;
		return PlanetSpawner.instance.planetParent.Cast<Transform>().Where(p => p.position.y > y + 1).OrderBy(p => p.position.y).ToArray();
	}

	/// <summary>
	/// How near, in its radii, the ship leaving now along its heading at 6 a second passes the planet where it will be then;
	/// NaN (no answer either way) unless the planet stays in view till then.
	/// </summary>
	static float Passes(Transform planet)
	{
		Planet p = planet.GetComponent<Planet>();
		Vector2 up = Ship.up, d = planet.position - Ship.position;
		// Flight time is the distance along the heading divided by 6, and for that long the planet
		// drifts sideways at scrollingSpeed: a planet 12 units ahead with scrollingSpeed 1 is
		// shifted 2 units to the right.
		d += Vector2.right * p.scrollingSpeed * (d.x * up.x + d.y * up.y) / 6f;
		float along = d.x * up.x + d.y * up.y;
		bool inView = !FrustumPlane.instance.OutOfBoundsLR(planet.position) && !FrustumPlane.instance.OutOfBoundsLR((Vector2)Ship.position + d);
		// A planet behind the ship gives MaxValue, so it never counts as a hit. NaN compares false
		// against both bounds in Toward, so a planet out of view never triggers a tap.
		return !inView ? float.NaN : along < 0 ? float.MaxValue : (d - up * along).magnitude / p.radius;
	}

	/// <summary>When the ship, leaving now, meets the planet skip places beyond the next one and keeps clear of the next.</summary>
	static Func<bool> Toward(int skip)
	{
		return () => { Transform[] a = Ahead(); return a.Length > skip && Passes(a[skip]) < 0.8f && (skip == 0 || Passes(a[0]) > 1.6f); };
	}

	/// <summary>Once the ship has orbited a while and when() holds within the frames, a tap; then frames until the flight ends.</summary>
	static bool FlyOff(Func<bool> when, int frames)
	{
		for (int orbiting = 0; orbiting < frames; orbiting++)
		{
			// The first 21 frames of each call are never tested, so a tap comes only after the
			// ship has orbited at least that long.
			if (orbiting > 20 && when())
			{
				Play.Run("tap");
				for (int i = 0; i < 600 && Game.instance.playerMode == Game.PlayerMode.flying; i++) Runtime.Frame();
				return true;
			}
			Runtime.Frame();
		}
		return false;
	}

	static void Land()
	{
		int planets = Score.planets;
		Assert.True(FlyOff(Toward(0), 3000));
		Assert.Equal(planets + 1, Score.planets);
	}

	static void Die()
	{
		// Taps when the ship points nearly straight down (up.y below -0.9), away from the planets
		// above.
		Assert.True(FlyOff(() => Ship.up.y < -0.9f, 600));
	}

	static void Start()
	{
		Play.Fresh();
		Play.Run("wait 1", "click startButton", "wait 1");
	}

	static string[] Popups(Transform holder)
	{
		return holder.Cast<Transform>().Select(p => p.GetComponentInChildren<Text>().text).ToArray();
	}

	[Fact]
	public void ClassicGameLandsScoresLosesItsLivesAndReturnsToTheMenuWithTheHighScore()
	{
		Start();
		Land();
		Assert.Equal(200, Score.score);
		NormalScoreUI ui = Play.Find<NormalScoreUI>();
		Assert.Equal("200", ui.scoreText.text);
		Assert.Equal("1", ui.planetCounterText.text);
		Assert.Contains(Runtime.GameObjects, g => g.GetComponent<ScorePopper>() != null && g.GetComponentInChildren<Text>().text == "200");
		Play.Run("wait 1");
		Assert.InRange(Camera.main.transform.position.y, 5f, 8f);

		for (int lives = 2; lives >= 0; lives--)
		{
			Die();
			Assert.Equal(lives, Score.lives);
			Assert.Equal(lives, ui.livesBar.transform.Cast<Transform>().Count(c => c.GetComponent<Image>().sprite == ui.shipFilled));
		}
		Die();
		Assert.Equal(Game.PlayerMode.dead, Game.instance.playerMode);
		Assert.Contains("it was a highscore!!", Play.Log);
		Assert.Equal(200, PlayerPrefs.GetInt("highscore"));
		Assert.Equal(1, PlayerPrefs.GetInt("highplanets"));
		NormalGameOverUI over = Play.Find<NormalGameOverUI>();
		Assert.Equal(new[] { "200 POINTS!", "1 PLANET REACHED", "+ 26" }, new[] { over.scoreText.text, over.planetsText.text, over.starsText.text });

		Play.Run("wait 4");
		Assert.NotNull(Play.Find<NewMainMenuController>());
		Assert.Equal("200", Play.Text("scoreText"));
		Assert.Equal((888888888 + 26).ToString(), Play.Text("starsText"));
		Play.Clean();
	}

	[Fact]
	public void DeathsBeforeTheFirstLandingCostNoLife()
	{
		Start();
		// Four deaths before the first landing must leave all 3 lives and put the ship back in
		// orbit.
		for (int i = 0; i < 4; i++) Die();
		Assert.Equal(3, Score.lives);
		Assert.Equal(Game.PlayerMode.orbit, Game.instance.playerMode);
		Land();
		Die();
		Assert.Equal(2, Score.lives);
		Play.Clean();
	}

	[Fact]
	public void FiveInARowAddsALifeButNeverPastFive()
	{
		Start();
		Transform row = ScreenManager.instance.inARowTransform;
		for (int i = 1; i <= 15; i++)
		{
			Land();
			// Lives start at 3 and rise on every fifth landing: the 5th landing gives 4, the 10th
			// gives 5, and the 15th stays at 5, so no popup is expected after the loop.
			Assert.Equal(Math.Min(5, 3 + i / 5), Score.lives);
			if (i == 5 || i == 10) Assert.Equal(new[] { "IN A ROW! +1 LIFE" }, Popups(row));
		}
		Assert.Empty(Popups(row));
		Play.Clean();
	}

	[Fact]
	public void ASkipScores400TimesTheMultipliers()
	{
		Start();
		int planets = 0, score = 0;
		// Each pass waits up to 600 frames for a moment to skip a planet. When none comes, the
		// ship lands on the next planet and the planets and score are recorded; the test fails
		// after 20 tries.
		for (int tries = 0; !FlyOff(Toward(1), 600); tries++)
		{
			Assert.True(tries < 20);
			Land();
			planets = Score.planets;
			score = Score.score;
		}
		Assert.Equal(planets + 2, Score.planets);
		Assert.Equal(400 * (int)Score.GetMultiplier(), Score.lastAddedScore);
		Assert.Equal(score + Score.lastAddedScore, Score.score);
		Assert.Contains("SKIPPED!", Popups(ScreenManager.instance.skippedTransform));
		Play.Clean();
	}
}
