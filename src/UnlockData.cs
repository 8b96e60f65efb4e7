/*
 * Serializable snapshot holding the current ship and an array of the ship keys whose dictionary
 * value is true.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UnlockData {
    public string version;

    public string currentShip;
    public string[] unlockedShips;

    public UnlockData(Dictionary<string, bool> ships, string current, string version)
    {

        currentShip = current;

        var count = 0;
        // The first pass counts the true entries so the array can be sized exactly.
        foreach(KeyValuePair<string, bool> pair in ships) if(pair.Value) count++;

        unlockedShips = new string[count];
        var index = 0;
        // The second pass fills the array in dictionary enumeration order, so {a: true, b: false,
        // c: true} gives ["a", "c"].
        foreach (KeyValuePair<string, bool> pair in ships)
        {
            if(pair.Value)
            {
                unlockedShips[index] = pair.Key;
                index++;
            }
        }

    }

}
