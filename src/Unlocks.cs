using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// static unlock management (i dont need a singleton here because no attached component is needed
/// 
/// v1.0.8 - this system has been ported over to store shipIDs directly from the iap object
/// ... i have done an edit from "10001" to "x3" for example, found in GetIDFromName()
/// </summary>
public static class Unlocks
{
	
	public delegate void UnlockChanged();
	public static event UnlockChanged OnUnlock;
	public static event UnlockChanged OnPickShip;
	
	private static Dictionary<string, bool> unlockTable;
	private static Dictionary<string, bool> unlockedNames;
	
	private static bool booted;

	private static ShipData[] ships;

	public static string currentShipID;
	public static GameObject currentShip;
	public static GameObject currentTrail;
	public static float currentArtifactMultiplier;

	public static string binaryVersion = "1.0.11";
	
	//hook up in game manager
	public static void Start()
	{
		// Runs once. ships must be set before RecoverData, whose default and pick paths read it.
		if (booted) return;
		ships = GetAllShips().ships;
		booted = true;
		
		RecoverData();
		
		int unlocked = 0;
		string names = string.Empty;
		foreach (KeyValuePair<string, bool> pair in unlockTable)
		{
			if (pair.Value)
			{
				unlocked++;
				names += pair.Key + ", ";
			}
		}
	}
	
	public static bool IsUnlockedByIAPName(string name)
	{
		return IsUnlocked(GetIDFromName(name));
	}
	
	
	public static bool IsUnlocked(string id)
	{
		// Ship 41 always counts as unlocked, whatever the table holds.
		if(id == "41") return true; //skiploop

		bool value = false;
		// Unknown ids read as locked.
		unlockTable.TryGetValue(id, out value);

		return value;
	}
	
	/// <summary>
	/// Adds or sets the entry, saves, then notifies listeners.
	/// </summary>
	public static void Unlock(string id)
	{
		if (unlockTable.ContainsKey(id))
		{
			unlockTable[id] = true;
		}
		else
		{
			unlockTable.Add(id, true);
		}
		
		SaveData();
		
		if (OnUnlock != null) OnUnlock();
	}

	public static string GetIDFromName(string name)
	{
		for (int i = 0; i < ships.Length; i++)
		{
			ShipData ship = ships[i];

			if(ship.IAPID == name) return ship.id;
		}

		// No match gives an empty string, which IsUnlocked treats as locked.
		return string.Empty;
	}

	/// <summary>
	/// Unknown IAP names are ignored, with no save and no event.
	/// </summary>
	public static void UnlockByIAPName(string iapName)
	{
		for (int i = 0; i < ships.Length; i++)
		{
			ShipData ship = ships[i];
			if(ship.IAPID == iapName)
			{
				Unlock(ship.id);
				return;
			}
		}
	}

	/// <summary>
	/// Builds a new instance on every call holding only non-hidden ships, so hidden ships never
	/// enter the unlock table. Requires the "Ship Database" resource.
	/// </summary>
	public static ShipDatabase GetAllShips()
	{
		ShipDatabase database = (ShipDatabase)ScriptableObject.CreateInstance("ShipDatabase");

		List<ShipData> addShips = new List<ShipData>();

		ShipDatabase resDatabase = Resources.Load<ShipDatabase>("Ship Database");

		foreach (ShipData data in resDatabase.ships)
		{
			if (!data.hidden) addShips.Add(data);
		}

		database.ships = addShips.ToArray();

		return database;
	}

	/// <summary>
	/// An unknown id leaves the current ship unchanged but still saves and fires OnPickShip.
	/// </summary>
	public static void PickCurrentShip(string shipID)
	{
		for (int i = 0; i < ships.Length; i++)
		{
			if (ships[i].id == shipID)
			{
				currentShip = ships[i].shipPrefab;
				currentArtifactMultiplier = ships[i].artifactMultiplier;
				currentShipID = shipID;
				currentTrail = GetTrail(ships[i].trail);
				break;
			}
		}

		SaveData();

		if (OnPickShip != null) OnPickShip();
	}

	/// <summary>
	/// Any trail type other than A or B falls back to trail C.
	/// </summary>
	static GameObject GetTrail(ShipData.TrailType type)
	{
		if (type == ShipData.TrailType.A)
		{
			return Resources.Load("Prefabs/Core Game/Trail A") as GameObject;
		}
		else if (type == ShipData.TrailType.B)
		{
			return Resources.Load("Prefabs/Core Game/Trail B") as GameObject;
		}
		else
		{
			return Resources.Load("Prefabs/Core Game/Trail C") as GameObject;
		}
	}

	//PlayerPrefs section
	
	static void SaveData()
	{
		string serialData = SerializeData();
		
		PlayerPrefs.SetString("unlocks", serialData);
	}
	
	//called in unlocks.Start on scene live. what will happen is we get the prefs and read them into the ready-made unlocks table.
	static void RecoverData()
	{
		if(PlayerPrefs.HasKey("unlocks"))
		{
			UnlockData data = DeSerializeData(PlayerPrefs.GetString("unlocks"));

			//if cant load save, do defaults
			if(data == null)
			{
				DefaultUnlocks();
				return;
			}

			//dev: important! load newest version over the saved unlock-table in case a new ship is added to the list

			unlockTable = new Dictionary<string, bool>();

			ShipData[] newestShips = GetAllShips().ships;

			for (int i = 0; i < newestShips.Length; i++)
			{
				bool hasSavedUnlock = System.Array.IndexOf(data.unlockedShips, newestShips[i].id) > -1 ? true : false;
				unlockTable.Add(newestShips[i].id, hasSavedUnlock);
			}


			if(data.currentShip == string.Empty)
			{
				DefaultUnlocks();
			}
			else
			{
				// Saves and fires OnPickShip during boot.
				PickCurrentShip(data.currentShip);
				
			}
		}
		else
		{
			DefaultUnlocks();
		}
	}
	
	/// <summary>
	/// Only ship 41 starts unlocked and selected, with trail A. The result is saved at once,
	/// replacing any stored unlocks.
	/// </summary>
	static void DefaultUnlocks()
	{
		unlockTable = new Dictionary<string, bool>();
		
		for (int i = 0; i < ships.Length; i++)
		{
			if (ships[i].id == "41")
			{
				currentShip = ships[i].shipPrefab;
				currentShipID = ships[i].id;
				currentArtifactMultiplier = ships[i].artifactMultiplier;
				currentTrail = GetTrail(ShipData.TrailType.A);
				unlockTable.Add(ships[i].id, true);
			}
			else
			{
				unlockTable.Add(ships[i].id, false);
			}
		}
		
		SaveData();
	}
	
	
	/// <summary>
	/// Resets to the defaults and fires both events.
	/// </summary>
	public static void EraseAll()
	{
		DefaultUnlocks();
		
		if (OnUnlock != null) OnUnlock();
		if (OnPickShip != null) OnPickShip();
	}

	static string SerializeData()
	{
		// binaryVersion is stored alongside the table and the current ship.
		UnlockData newData = new UnlockData(unlockTable, currentShipID, binaryVersion);
		return JsonUtility.ToJson(newData);
	}

	static UnlockData DeSerializeData(string input)
	{
		return JsonUtility.FromJson<UnlockData>(input);
	}

}
