/*
 * Drives a horizontal character carousel. Start instantiates the three character prefabs under
 * their slots and snaps scrollPanel so the saved character's panel sits at this object's x. Update
 * then eases the panel toward the chosen child and fades the canvas in. Scroll changes only the
 * index and Update does the motion. PickCharacter saves the choice and starts the game.
 */
using UnityEngine;

public class CharacterActions : MonoBehaviour {

    int panelIndex;
    public GameObject scrollPanel;

    public GameObject leftButton, rightButton;

    public GameObject flipPrefab;
    public GameObject viviPrefab;
    public GameObject profPrefab;

    public Transform flipLocation;
    public Transform viviLocation;
    public Transform profLocation;

    public CanvasGroup canvasFader;

    void Start()
    {
        panelIndex = Character.Current();

        SetupCharacterPrefab(flipPrefab, flipLocation);
        SetupCharacterPrefab(viviPrefab, viviLocation);
        SetupCharacterPrefab(profPrefab, profLocation);

        // Only x is corrected. This needs scrollPanel to have a child at the index returned by
        // Character.Current(), because GetChild throws otherwise.
        Vector3 locationDiff = transform.position - scrollPanel.transform.GetChild(panelIndex).transform.position;
        locationDiff.z = 0;
        locationDiff.y = 0;
        scrollPanel.transform.position += locationDiff;

        canvasFader.alpha = 0;

    }

    void SetupCharacterPrefab(GameObject prefab, Transform parent)
    {
        GameObject go = Instantiate(prefab);
        go.transform.SetParent(parent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localEulerAngles = Vector3.zero;
    }

    void Update()
    {

        // Alpha rises 2 per second, so the canvas reaches full opacity about 0.5 s after Start
        // sets it to 0.
        canvasFader.alpha += Time.deltaTime * 2f;

        Vector3 delta = transform.position - scrollPanel.transform.GetChild(panelIndex).transform.position;
        delta.z = 0;
        delta.y = 0;

        // Moves 6×deltaTime of the remaining gap each frame. At 60 fps that is a tenth of the gap,
        // which gives an ease-out that slows as it nears the panel.
        scrollPanel.transform.position += delta * 6 * Time.deltaTime;

        leftButton.SetActive(!(panelIndex == 0));
        rightButton.SetActive(!(panelIndex == 2));
    }

    public void PickCharacter(int which)
    {
        Character.Set(which);
        ScreenManager.instance.StartGame();
    }

    public void Scroll(int dir)
    {
        // Clamped to the three panels 0..2, and the left and right buttons are hidden at those
        // ends.
        panelIndex = Mathf.Clamp(panelIndex + dir, 0, 2);
    }
}
