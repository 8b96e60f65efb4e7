/*
 * Character-select panel. Start wires the arrow buttons, and every arrow press changes Character's
 * stored index by one and calls Refresh. Refresh rebuilds the title, name, score text, arrow
 * visibility and spawned model from that index. ActionStartGame hides the start button and starts
 * the game. Update then slides the panels off-screen and destroys this object after one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectUI : MonoBehaviour {

    public Button leftButton, rightButton;
    public Text modeTitle, highscore, characterName;
    public GameObject startButton;

    public RectTransform characterWindow;
    public RectTransform topButtons;

    [Space]
    public GameObject characterAnchor;
    [Space]
    public GameObject profPrefab;
    public GameObject flipPrefab;
    public GameObject viviPrefab;

    GameObject spawnedCharacter;

    bool startedGame;
    float startedTimer;

    void Start()
    {
        leftButton.onClick.AddListener(ScrollLeft);
        rightButton.onClick.AddListener(ScrollRight);
        Refresh();
    }

    void Refresh()
    {

        highscore.enabled = true;
        leftButton.gameObject.SetActive(true);
        rightButton.gameObject.SetActive(true);
        startButton.SetActive(true);

        // Cases 0 to 2 hide the arrow at each end, which keeps button presses inside that range.
        // Any other value matches no case and leaves every button visible.
        switch (Character.Current())
        {
            case 0:
                modeTitle.text = "NORMAL";
                characterName.text = "Vivi";
                highscore.text = "1234 points";
                SpawnCharacter(viviPrefab);
                leftButton.gameObject.SetActive(false);
                break;

            case 1:
                modeTitle.text = "TIME ATTACK";
                characterName.text = "Flip";
                highscore.text = "Best time 59:32";
                SpawnCharacter(flipPrefab);
                break;

            case 2: 
                modeTitle.text = "LOCKED";
                characterName.text = "Professor";
                highscore.enabled = false;
                SpawnCharacter(profPrefab);
                rightButton.gameObject.SetActive(false);
                startButton.SetActive(false);
                break;
        }
    }

    void Update()
    {
        if(startedGame)
        {
            startedTimer += Time.deltaTime;
            // Both rects move 4000 units per second in opposite directions: the character window
            // goes left and the top buttons go right.
            characterWindow.anchoredPosition += Vector2.left * Time.deltaTime * 4000f;
            topButtons.anchoredPosition -= Vector2.left * Time.deltaTime * 4000f;

            // The object removes itself once more than one second has passed since the start
            // press.
            if(startedTimer > 1f)
            {
                Destroy(gameObject);
            }
        }
    }

    void SpawnCharacter(GameObject prefab)
    {
        if(spawnedCharacter != null)
        {
            Destroy(spawnedCharacter);
        }

        // The old model is destroyed first, so only one character sits under the anchor at a time.
        spawnedCharacter = Instantiate(prefab, Vector3.zero, Quaternion.identity, characterAnchor.transform);
        spawnedCharacter.transform.localPosition = Vector3.zero;
    }

    void ScrollLeft() {
        // Moves one index down. Refresh then shows the new index's content.
        Character.Set(Character.Current() - 1);
        Refresh();
    }

    void ScrollRight() {
        Character.Set(Character.Current() + 1);
        Refresh();
    }

    public void ActionStartGame()
    {
        startButton.SetActive(false);
        startedGame = true;
        ScreenManager.instance.StartGame();
    }

}
