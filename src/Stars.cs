/*
 * Holds the star point balance as static state. The balance is loaded from PlayerPrefs on the
 * first GetCurrent, saved after each ChangeStars, and followed by OnPointsChange after every
 * change.
 */
using UnityEngine;

/// <summary>
/// locally stored star points
/// </summary>
public class Stars
{
	public delegate void PointsChanged();
	public static event PointsChanged OnPointsChange;

	private static int localPoints = 0;
	private static bool hasLoaded;

	public static int GetCurrent()
	{
		if (!hasLoaded)
		{
			hasLoaded = true;
			LoadStars();
		}

		return localPoints;
	}

	public static void ChangeStars(int delta)
	{
		// Going below zero is only logged; the delta is still applied. CanAfford makes the same
		// test and returns it as a bool.
		if (GetCurrent() + delta < 0)
		{
			Debug.Log("Change in points went negative!");
		}

		localPoints += delta;
		SaveStars();

		Call(OnPointsChange);
	}

	public static void SetStars(int c)
	{
		localPoints = c;

		Call(OnPointsChange);
	}

	public static bool CanAfford(int delta)
	{
		if (GetCurrent() + delta >= 0) return true;

		return false;
	}

	static void LoadStars()
	{
		if (PlayerPrefs.HasKey("stars"))
		{
			localPoints = PlayerPrefs.GetInt("stars");
		}
		else
		{
			localPoints = 888888888;
		}
	}

	static void SaveStars()
	{
		PlayerPrefs.SetInt("stars", localPoints);
	}

	static void Call(PointsChanged e)
	{
		if (e != null) e();
	}
}
