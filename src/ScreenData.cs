/*
 * Serializable record that groups a screen's name, position, prefab and spawnAndDestroy flag for
 * editing in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class ScreenData {
    public string name;
    public Vector3 position;
    public GameObject prefab;
    public bool spawnAndDestroy;
}
