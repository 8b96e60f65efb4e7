/*
 * Tracks a registered-account flag in PlayerPrefs: Register stores 1, and HasAccount reads it
 * back, treating a missing key as false.
 */
using UnityEngine;

/// <summary>
/// super fucking globals
/// </summary>
public class SPF
{
	static bool loaded;
	static bool hasAccount;

	public static void Register()
	{
		PlayerPrefs.SetInt("spfAccount", 1);
	}

	public static bool HasAccount()
	{
		if (PlayerPrefs.HasKey("spfAccount"))
		{
			hasAccount = (PlayerPrefs.GetInt("spfAccount")) == 1? true:false;
		}
		else
		{
			hasAccount = false;
		}

		return hasAccount;
	}


}
