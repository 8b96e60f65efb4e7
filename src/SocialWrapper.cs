using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public class SocialWrapper : MonoBehaviour
{
	public delegate void FlatEvent();
	public delegate void OnLeaderboardData(LeaderboardEntry[] entries, string boardID);

	public static SocialWrapper instance;

	//google play highscore
	public static string BOARD_HIGHSCORE = "YOUR_HIGHSCORE_LEADERBOARD_ID";
	//google play most planets
	public static string BOARD_MOSTPLANETS = "YOUR_MOSTPLANETS_LEADERBOARD_ID";
	//google play median time
	public static string BOARD_BESTTIME = "YOUR_BESTTIME_LEADERBOARD_ID";

	private Dictionary<string, LeaderboardEntry[]> cache;

	public static event FlatEvent OnSignIn;


	/// <summary>
	/// Persistent singleton. A later copy is destroyed before activation, so activation and the
	/// silent sign-in run once.
	/// </summary>
	private void Awake()
	{
		//vital! if another instance exists, destroy this
		if (SocialWrapper.instance != null)
		{
			Destroy(gameObject);
			return;
		}
		
		DontDestroyOnLoad(gameObject);
		instance = this;

		cache = new Dictionary<string, LeaderboardEntry[]>();

		print("Activating google play games");

		// Must come before Authenticate so that Social calls go to Play Games.
		GooglePlayGames.PlayGamesPlatform.Activate();
		//attempt un-prompted sign on
		TrySignOnAwake();
	}

	void Start()
	{
	}

	public void TrySignOnAwake()
	{
		Social.localUser.Authenticate((bool success) =>
		{
			if (success) Debug.Log("USER SIGN IN success: " + Social.localUser.userName);
			else Debug.Log("USER SIGN IN FAIL");

			// Fires on failure as well as on success.
			if (OnSignIn != null) OnSignIn();
		});
	}

	/// <summary>
	/// Use everywhere to know if authentication is possible based on device platform.
	/// </summary>
	/// <returns></returns>
	public bool IsAvailable()
	{
		return false;
	}

	/// <summary>
	/// Show the default native username prompt
	/// </summary>
	public void SignIn()
	{
	}

	public bool IsAuthenticated()
	{
		return Social.localUser.authenticated;
	}

	/// <summary>
	/// When signed out this only starts sign-in; the board appears only if it is asked for again.
	/// </summary>
	public void ShowLeaderboard()
	{
		if (!IsAuthenticated())
		{
			TrySignOnAwake();
			return;
		}
		Social.ShowLeaderboardUI();
	}

	///<summary>
	///return set of the top ten or so most recent scores for that leaderboard
	///</summary>
	public void LoadLeaderboardData(string tableName, SocialWrapper.OnLeaderboardData callback)
	{
		// In the editor, twelve random entries arrive after one second; the coroutine needs this
		// object to be active.
		if (Application.isEditor)
		{
			StartCoroutine(ReturnFakeScores(callback, tableName));
			return;
		}

		//return latest cache if present
		if (cache.ContainsKey(tableName))
		{
			callback(cache[tableName], tableName);
		}

		Social.LoadScores(tableName, (IScore[] scores) =>
		{
			if (scores == null)
			{
				Debug.Log("###!!! Error, load scores '" + tableName + "' failed ");
				callback(null, tableName);
				return;
			}

			if (scores.Length == 0)
			{
				Debug.Log("###!!! scores table had zero scores in it ... is it valid?");
				callback(null, tableName);
				return;
			}

			// We have scores!
			Debug.Log("###!!! Received " + scores.Length + " scores");

			Debug.Log("###!!! Loading user names...");

			//now load the scorers names...
			LoadUsers(tableName, scores, callback);

		});

	}


	//fake scores!
	IEnumerator ReturnFakeScores(SocialWrapper.OnLeaderboardData callback, string boardID)
	{
		yield return new WaitForSeconds(1f);

		int totalFakes = 12;
		LeaderboardEntry[] entries = new LeaderboardEntry[totalFakes];

		for (int i = 0; i < totalFakes; i++)
		{
			LeaderboardEntry entry = new LeaderboardEntry();

			// Names are 2 to 13 letters plus 2 to 3 digits or symbols, because Random.Range
			// excludes its int maximum.
			entry.user = GetRandomChars(14, false) + GetRandomChars(4, true);
			// Scores fall in 999..99998.
			entry.score = Random.Range(999, 99999);

			entries[i] = entry;
		}

		callback(entries, boardID);
	}

	string GetRandomChars(int length, bool numeric)
	{
		// Vowels are repeated in the pool, so they are picked more often.
		string chars = "AAAEEUUOOIIYYBCDEFGHIJKLMNOPQRSTUVWXYZ";
		if (numeric) chars = "123456789" + "_-";
		return new string(Enumerable.Repeat(chars, Random.Range(2, length)).Select(s => s[Random.Range(0, s.Length)]).ToArray());
	}


	/// <summary>
	/// Entries keep the score order. Names are matched by id, and an unmatched id gets an empty
	/// name.
	/// </summary>
	void LoadUsers(string tableID, IScore[] scores, SocialWrapper.OnLeaderboardData callback)
	{
		System.Collections.Generic.List<string> userIDs = new System.Collections.Generic.List<string>();
		foreach (IScore s in scores)
		{
			userIDs.Add(s.userID);
		}

		Social.LoadUsers(userIDs.ToArray(), (IUserProfile[] users) =>
		{
			Debug.Log("###!!! loaded users: " + users.Length + " in total");

			//have to merge the received user names with scores. use  user.id == score.userID
			LeaderboardEntry[] entries = new LeaderboardEntry[scores.Length];
			for (int i = 0; i < scores.Length; i++)
			{
				IScore score = scores[i];

				LeaderboardEntry entry = new LeaderboardEntry();
				entry.score = (int)score.value;
				entry.user = FindUser(users, score.userID)?.userName ?? string.Empty;
				entries[i] = entry;
			}

			//cache the result
			if (UpdateCache(tableID, entries))
			{
				//only call if has new data
				callback(entries, tableID);
			}

		});
	}

	/// <summary>
	/// Always stores the new entries. A change is reported when the board is new, its length
	/// differs, or any score differs at the same position; name changes alone don't count.
	/// </summary>
	bool UpdateCache(string tableID, LeaderboardEntry[] entries)
	{
		if (cache.ContainsKey(tableID))
		{
			//see if there was any change:
			bool hasUpdate = false;
			LeaderboardEntry[] cachedEntries = cache[tableID];
			if (cachedEntries.Length != entries.Length) hasUpdate = true;
			else
			{
				for (int i = 0; i < entries.Length; i++)
				{
					if (entries[i].score != cachedEntries[i].score)
					{
						hasUpdate = true;
						break;
					}
				}
			}

			cache[tableID] = entries;

			return hasUpdate;
		}
		else
		{
			cache[tableID] = entries;

			return true;
		}
	}

	IUserProfile FindUser(IUserProfile[] users, string id)
	{
		for (int i = 0; i < users.Length; i++)
		{
			if (users[i].id == id) return users[i];
		}
		return null;
	}

	///////////////   PGS google play social wrapper


	public void ShowAchievements()
	{
		if (!IsAuthenticated())
		{
			TrySignOnAwake();
			return;
		}
		Social.ShowAchievementsUI();
	}

	public void ReportScore(int score)
	{
		if (IsAuthenticated())
		{
			// Only reported while signed in; otherwise the score is dropped with no retry.
			Social.ReportScore(score, SocialWrapper.BOARD_HIGHSCORE, (bool success) =>
			{
				Debug.Log(success ? "Scoreboard: Reported score successfully" : "Scoreboard: Failed to report score");
			});
		}
	}

	public void ReportPlanets(int planets)
	{
		if (IsAuthenticated())
		{
			Social.ReportScore(planets, SocialWrapper.BOARD_MOSTPLANETS, (bool success) =>
			{
				Debug.Log(success ? "Scoreboard: Reported planets successfully " + planets : "Scoreboard: Failed to report planets");
			});
		}
	}

	public void ReportTime(float time)
	{
		print("tring to report best time score... " + time);

		if (IsAuthenticated())
		{
			//sent hundredths of a second to google leaderboards (100x seconds, as int value)
			time *= 100f;

			Social.ReportScore((int)time, SocialWrapper.BOARD_BESTTIME, (bool success) =>
			{
				Debug.Log(success ? "Scoreboard: Reported time successfully" : "Scoreboard: Failed to report time");
			});
		}
	}

	///////////////////////////////////////////////

	/// <summary>
	/// Submits an id from the Databases object in decalration
	/// </summary>
	/// <param name="id"></param>
	public void ClaimAchievement(string id)
	{
		// An empty id is logged and skipped instead of being reported.
		if (id.Length == 0)
		{
			Debug.Log("tried to report blank achievement, please fill in Achievemetns DB for this platform");
			return;
		}

		// 100 is full progress, which unlocks the achievement outright.
		Social.ReportProgress(id, 100.0f, (bool result) =>
		{
			if (result)
				Debug.Log("Achievement: Successfully reported progress");
			else
				Debug.Log("Achievement: Failed to report progress");
		});
	}
}
