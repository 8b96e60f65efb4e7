/*
 * Leaderboard submenu with three boards, cycled by tableIndex: 0 is high score, 1 is most planets
 * and 2 is best time. FetchCurrentBoard clears the rows, shows a loading message and asks
 * SocialWrapper for the board. OnDataReturn builds the rows when the reply matches the board still
 * selected. Drag input goes through OnPress, UpdateScroll and OnRelease. The first few units of
 * motion decide the axis: a vertical drag scrolls the rows and a horizontal one lets Flick switch
 * boards.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardsSubmenu : MonoBehaviour, ISubmenu {

    public Transform rowsParent;
    public RectTransform parent, content;
    public GameObject rowPrefab;

    Vector2 previousPosition;
    Vector2 motionDelta;

    public Text title, statusText;

    int tableIndex;
    string currentBoardID;

    bool isPressed;
    bool startingScrollDebounce;

    bool hasPickedAxis;
    bool isVerticalScrollEvent;

    Vector2 scrollAxisAccumulator;

    void Start()
    {
        title.text = "Leaderboards";
        statusText.text = string.Empty;

        // Vivi opens on the high-score board and any other character opens on best time.
        if(Character.Current() == (int)Character.Type.Vivi)
        {
            tableIndex = 0;
        } else
        {
            tableIndex = 2;
        }

        // Without a network only the message is shown. Already signed in, or in the editor, it
        // fetches at once. Otherwise it waits for a sign-in.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            statusText.text = "No Network\nConnection :(";
        } else if (Social.localUser.authenticated || Application.isEditor)
        {
            print("Was signed in already, fetching immediately");
            FetchCurrentBoard();
        } else
        {
            // Fetches once sign-in completes; OnDestroy unsubscribes from the static event.
            SocialWrapper.OnSignIn += FetchCurrentBoard;
            SocialWrapper.instance.TrySignOnAwake();
        }
    }

    void OnDataReturn(LeaderboardEntry[] entries, string returningBoardID)
    {
        // A reply for a board that is no longer selected is dropped. This stops a slow earlier
        // request from overwriting the board chosen since.
        if (returningBoardID != currentBoardID) return;

        if (entries == null || entries.Length == 0)
        {
            statusText.enabled = true;
            statusText.text = "Couldn't load scores";
            return;
        }
        
        // Unity's null check also catches a destroyed rowsParent, so a reply that arrives after
        // teardown stops here.
        if (rowsParent == null) return;
        foreach (Transform c in rowsParent)
        {
            Destroy(c.gameObject);
        }

        statusText.enabled = false;
        
        foreach (LeaderboardEntry e in entries)
        {
            LeaderboardRow row = Instantiate(rowPrefab, rowsParent).GetComponent<LeaderboardRow>();

            row.leftColumn.text = e.user.ToUpper();
            if (returningBoardID == SocialWrapper.BOARD_BESTTIME)
            {
                // Best-time scores are divided by 100 before formatting, so a stored 5932 is
                // passed to ConvertFloatToTime as 59.32.
                row.rightColumn.text = Game.ConvertFloatToTime(e.score / 100f);
            } else
            {
                // Adds group separators, so 1234567 is shown as 1,234,567.
                row.rightColumn.text = string.Format("{0:#,###0.#}", e.score);
            }
        }
    }

    public void Initialize(NewMainMenuController controller)
    {
        
    }

    public void OnNextPressed() {
        tableIndex = (tableIndex + 1) % 3;
        FetchCurrentBoard();
    }
	public void OnButtonPress() {

    }

    public void Flick(int direction)
    {
        // Only a drag already classified as horizontal switches the board. Adding 3 keeps
        // (0−1+3)%3 = 2 non-negative.
        if (hasPickedAxis && (isVerticalScrollEvent == false))
        {
            tableIndex = (tableIndex + direction + 3) % 3;
            FetchCurrentBoard();
        }
    }

    public void OnPress()
    {
        isPressed = true;
        startingScrollDebounce = true;

        hasPickedAxis = false;
        scrollAxisAccumulator = Vector2.zero;
    }

    public void OnRelease()
    {
        isPressed = false;
        hasPickedAxis = false;
    }

    public void UpdateScroll(Vector2 newPosition, Vector2 normalizedPosition)
    {
        if (isPressed)
        {
            // The first update after a press sets previousPosition to the current position, so the
            // first delta is zero instead of a jump from the last drag.
            if (startingScrollDebounce) {
                startingScrollDebounce = false;
                previousPosition = newPosition;
            }

            motionDelta = newPosition - previousPosition;
            previousPosition = newPosition;
        } else
        {
            // After release the last delta decays by 0.91 each update, giving inertia: 10 becomes
            // 9.1 and then about 8.28.
            motionDelta *= 0.91f;
        }

        if (!hasPickedAxis)
        {
            scrollAxisAccumulator += motionDelta;
            // The axis is fixed once the accumulated motion passes 7 units. For example (3, 7) has
            // magnitude about 7.6 and a larger |y|, so it counts as vertical.
            if(scrollAxisAccumulator.magnitude > 7f)
            {
                hasPickedAxis = true;
                isVerticalScrollEvent = (Mathf.Abs(scrollAxisAccumulator.y) > Mathf.Abs(scrollAxisAccumulator.x));
            }
        }

        

        Vector2 contentPosition = content.anchoredPosition;
        motionDelta.x = 0;
        // Vector2 multiplication is per component and x was zeroed, so only y moves, by three
        // times the drag: a delta.y of 4 moves the content 12 units.
        contentPosition += motionDelta * Vector2.up * 3f;

        if (content.sizeDelta.y > parent.sizeDelta.y)
        {
            // Keeps the content inside the view. With content 800 high and the parent 500, y stays
            // between 0 and 300, and content that fits is held at 0.
            contentPosition.y = Mathf.Clamp(contentPosition.y, 0, content.sizeDelta.y - parent.sizeDelta.y);
        } else
        {
            contentPosition.y = 0;
        }

        // The horizontal offset follows the normalized drag position, 150 units per unit of
        // normalized x.
        contentPosition.x = normalizedPosition.x * 150f;

        content.anchoredPosition = contentPosition;

        // Until an axis is chosen both offsets apply. After that, the other axis is zeroed so the
        // drag moves the content one way only.
        if (hasPickedAxis) { 
            if(isVerticalScrollEvent)
            {
                contentPosition.x = 0;
            } else
            {
                contentPosition.y = 0;
            }
        }

        content.anchoredPosition = contentPosition;



    }

    void FetchCurrentBoard()
    {
        foreach (Transform c in rowsParent)
        {
            Destroy(c.gameObject);
        }

        statusText.enabled = true;
        statusText.text = "Loading Scores...";

        title.text = "High Score";
        currentBoardID = SocialWrapper.BOARD_HIGHSCORE;
        // Index 0, or any index other than 1 or 2, selects the high-score board and title set just
        // above.
        if (tableIndex == 1)
        {
            title.text = "Most Planets";
            currentBoardID = SocialWrapper.BOARD_MOSTPLANETS;
        } else if (tableIndex == 2)
        {
            title.text = "Best Time";
            currentBoardID = SocialWrapper.BOARD_BESTTIME;
        }

        SocialWrapper.instance.LoadLeaderboardData(currentBoardID, OnDataReturn);
    }

    void OnDestroy()
    {
        SocialWrapper.OnSignIn -= FetchCurrentBoard;
    }

    void Update()
    {

    }
}
