/*
 * Manages the in-game HUD canvas. Start hides parentGroup and sizes the canvas rect to the main
 * camera's pixel rect. Each Update shows or hides parentGroup to match Game.instance.active,
 * publishes the rect size in the static size field and resizes again. Activate instantiates the
 * normal or timed HUD prefab for the current game mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCanvasUI : MonoBehaviour {

    public GameObject parentGroup;
    public GameObject normalUIPrefab;
    public GameObject timedUIPrefab;

    public static Vector2 size;

    RectTransform rect;

    private void Activate()
    {
        GameObject go;
        if(Game.instance.gameMode == Game.GameMode.normal)
        {
            print("spawning normal ui");
            go = GameObject.Instantiate(normalUIPrefab, parentGroup.transform);
        }
        else
        {
            go = GameObject.Instantiate(timedUIPrefab, parentGroup.transform);
        }

        // As the first sibling it is drawn before, and so behind, the other children of
        // parentGroup.
        go.transform.SetSiblingIndex(0);


    }

    void Start()
    {
        parentGroup.SetActive(false);

        rect = GetComponent<RectTransform>();

        rect.sizeDelta = Camera.main.pixelRect.size;  

    }
	
	void Update () {

        // SetActive is called only when the state differs from Game.instance.active.
        if(Game.instance.active != parentGroup.activeInHierarchy)
        {
            parentGroup.SetActive(Game.instance.active);
        }

        size = Vector3.Scale(rect.rect.size, rect.transform.localScale);
        size = rect.rect.size;

        // Re-applied each frame so the canvas keeps matching the camera's pixel rect after a
        // resolution or orientation change.
        rect.sizeDelta = Camera.main.pixelRect.size;  
	}
}
