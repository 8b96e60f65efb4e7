/*
 * Tracks gameplay counters fed by the public On* event methods. When a counter reaches a tier
 * threshold in the achievement database, it claims the matching Android achievement ID through
 * SocialWrapper. Claimed IDs are kept in a string array that is stored as JSON in PlayerPrefs
 * under "achievements", so each ID is posted once across sessions. Awake loads the database and
 * this cache, so it has to run before any event method. OnGameStart zeroes every counter, while
 * OnPlayerDied resets only the streak counters.
 */
using UnityEngine;

public class Achievements : MonoBehaviour
{
	private void Awake()
	{
		// Loads the AchievementDatabase asset from a Resources folder; CallHighest searches its
		// achievements array.
		this.db = Resources.Load<AchievementDatabase>("Achievement Database");
		// Each Awake overwrites the static instance, so the last one to wake is the one reachable
		// through it.
		Achievements.instance = this;
		this.LoadFromPrefs();
	}

	private void Update()
	{
	}

	public void OnGameStart()
	{
		this.planetsInRow = 0;
		this.totalPlanets = 0;
		this.totalFast = 0;
		this.fastInARow = 0;
		this.biggestMultiplier = 0;
		this.totalSkipped = 0;
		this.skippedInARow = 0;
	}

	public void OnLandedPlanet(int count)
	{
		// The count is the number of planets covered by one landing, and a count above 1 is
		// treated as a skip.
		this.CheckPlanetsInRow(count);
		this.IncreaseTotalPlanets(count);
		this.IncreaseTotalSkipped(count);
		this.IncreaseSkippedInARow(count);
	}

	public void OnPlayerDied()
	{
		this.ResetPlanetsInRow();
		this.ResetSkippedInARow();
		this.ResetFastInARow();
	}

	public void OnLandedFast()
	{
		this.IncreaseTotalFast();
		this.IncreaseFastInARow();
	}

	public void OnLandedSlow()
	{
		this.ResetFastInARow();
	}

	public void OnMultiplierChange(int value)
	{
		this.SetMultiplier(value);
	}

	private void CheckPlanetsInRow(int count)
	{
		this.planetsInRow += count;
		this.CallHighest("planetsinrow", this.planetsInRow);
	}

	private void ResetPlanetsInRow()
	{
		this.planetsInRow = 0;
	}

	private void IncreaseTotalPlanets(int count)
	{
		this.totalPlanets += count;
		this.CallHighest("totalplanets", this.totalPlanets);
	}

	private void ResetTotalPlanets()
	{
		this.totalPlanets = 0;
	}

	private void IncreaseTotalFast()
	{
		this.totalFast++;
		this.CallHighest("totalfast", this.totalFast);
	}

	private void IncreaseFastInARow()
	{
		this.fastInARow++;
		this.CallHighest("fastinarow", this.fastInARow);
	}

	private void ResetFastInARow()
	{
		this.fastInARow = 0;
	}

	private void SetMultiplier(int value)
	{
		// Stores the latest value rather than a running maximum, so the tier check uses whatever
		// was reported last.
		this.biggestMultiplier = value;
		this.CallHighest("multiplier", this.biggestMultiplier);
	}

	private void IncreaseTotalSkipped(int count)
	{
		// One skipping landing adds exactly one, whatever its size; for example, a count of 3
		// still adds 1.
		if (count > 1)
		{
			this.totalSkipped++;
			this.CallHighest("totalskipped", this.totalSkipped);
		}
	}

	private void IncreaseSkippedInARow(int count)
	{
		// A plain single-planet landing (count below 2) breaks the skip streak.
		if (count < 2)
		{
			this.skippedInARow = 0;
		}
		else
		{
			this.skippedInARow++;
			this.CallHighest("skippedinarow", this.skippedInARow);
		}
	}

	private void ResetSkippedInARow()
	{
		this.skippedInARow = 0;
	}

	/// <summary>
	/// Matches the entry by exact name and claims only the highest tier the value reaches. For
	/// example, with bronze 5, silver 10 and gold 20, a value of 12 claims just the silver ID, not
	/// bronze as well.
	/// </summary>
	private void CallHighest(string name, int value)
	{
		AchievementData achievementData = null;
		for (int i = 0; i < this.db.achievements.Length; i++)
		{
			AchievementData entry = this.db.achievements[i];
			if (entry.name == name)
			{
				achievementData = entry;
				break;
			}
		}
		if (achievementData == null)
		{
			// An unknown name is only logged, and nothing is claimed.
			Debug.LogError("achievement not found in DB: " + name);
		}
		else if (value >= achievementData.platinum)
		{
			this.Call(achievementData.platinumIDAndroid);
		}
		else if (value >= achievementData.gold)
		{
			this.Call(achievementData.goldIDAndroid);
		}
		else if (value >= achievementData.silver)
		{
			this.Call(achievementData.silverIDAndroid);
		}
		else if (value >= achievementData.bronze)
		{
			this.Call(achievementData.bronzeIDAndroid);
		}
	}

	private void Call(string achievementID)
	{
		// A linear search of the claimed-ID cache; an ID already present returns here without
		// posting again.
		int index = 0;
		while (index < this.cache.Length)
		{
			if (this.cache[index] == achievementID)
			{
				return;
			}
			index++;
		}
		print("---- posting acheivement! " + achievementID);
		SocialWrapper.instance.ClaimAchievement(achievementID);
		// The array grows by one copied slot per new claim, and the whole cache is then written
		// back to PlayerPrefs.
		string[] newCache = new string[this.cache.Length + 1];
		for (int i = 0; i < this.cache.Length; i++)
		{
			newCache[i] = this.cache[i];
		}
		this.cache = newCache;
		this.cache[this.cache.Length - 1] = achievementID;
		this.SaveToPrefs();
	}

	private void LoadFromPrefs()
	{
		if (PlayerPrefs.HasKey("achievements"))
		{
			AchievementsLocalCache achievementsLocalCache = this.DeSerializeData(PlayerPrefs.GetString("achievements"));
			// Stored text that deserializes to null falls back to an empty cache.
			if (achievementsLocalCache == null)
			{
				this.cache = new string[0];
			}
			else
			{
				this.cache = achievementsLocalCache.achievements;
			}
		}
		else
		{
			this.cache = new string[0];
		}
	}

	private void SaveToPrefs()
	{
		PlayerPrefs.SetString("achievements", this.SerializeData());
	}

	private AchievementsLocalCache DeSerializeData(string input)
	{
		return JsonUtility.FromJson<AchievementsLocalCache>(input);
	}

	private string SerializeData()
	{
		AchievementsLocalCache achievementsLocalCache = new AchievementsLocalCache();
		achievementsLocalCache.achievements = this.cache;
		return JsonUtility.ToJson(achievementsLocalCache);
	}

	public static Achievements instance;

	private string[] cache;

	private AchievementDatabase db;

	private int planetsInRow;

	private int totalPlanets;

	private int totalFast;

	private int fastInARow;

	private int biggestMultiplier;

	private int totalSkipped;

	private int skippedInARow;
}
