/*
 * Data assets for achievements and a serializable cache type. CreateAssetMenu lets an
 * AchievementDatabase asset be made from the editor. Each achievement has four tiers, and each
 * tier holds an int with separate Android and Apple ID strings.
 */
using UnityEngine;

[System.Serializable]
public class AchievementData  {

    public string name;
    public int bronze;
    public string bronzeIDAndroid;
    public string bronzeIDApple;

    [Space(5)]
    public int silver;
    public string silverIDAndroid;
    public string silverIDApple;

    [Space(5)]
    public int gold;
    public string goldIDAndroid;
    public string goldIDApple;

    [Space(5)]
    public int platinum;
    public string platinumIDAndroid;
    public string platinumIDApple;
    
}

[CreateAssetMenu]
public class AchievementDatabase : ScriptableObject {

    public AchievementData[] achievements;
}


/// <summary>
/// Wraps a string array in a serializable class so it can be stored as one object.
/// </summary>
[System.Serializable]
public class AchievementsLocalCache {
    public string[] achievements;
}
