/*
 * Ship catalogue asset. Each ShipData holds display data, a prefab, a cost, in-app purchase IDs,
 * visibility flags, an artifact multiplier and a trail type.
 */
using UnityEngine;

[System.Serializable]
public class ShipData  {
    public string displayName;
    public string id;
    public GameObject shipPrefab;
    public int cost;
    public string IAPID;
    public string IAPPrice;
    public bool locked;
    public bool hidden;
    public float artifactMultiplier = 1f;
    public enum TrailType { A, B, C };
    public TrailType trail;
    public bool IsIAP()
    {
        // A blank IAPID marks a ship bought for its in-game cost, and any other value marks an
        // in-app purchase.
        return IAPID != string.Empty;
    }
}

[CreateAssetMenu]
public class ShipDatabase : ScriptableObject {
    public ShipData[] ships;
}
