/*
 * Normal-mode HUD. It shows the score, the lives as ship icons and the planet count, and spawns
 * pop-ups when Score raises its events. On Awake it resets the stored highscore when the saved
 * prefs version is below 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class NormalScoreUI : MonoBehaviour
{
	public static Vector2 size;
	public GraphicRaycaster raycaster;

	public Text scoreText;
	public Text livesText;
	public Text planetCounterText;

    public GameObject AdButton;
    public GameObject RestartMenu;
	public GameObject multiplierUI;
    
    public GameObject inARowUI;
    public GameObject soFastUI;
    public GameObject skippedUI;
    
	public GameObject pointsAddedUI;
	public GameObject livesBar;
    
    public Sprite shipEmpty;
    public Sprite shipFilled;
    
    public GameObject soFastPrefab;
    public GameObject skippedPrefab;
    public GameObject inARowPrefab;
    
    public GameObject scorePopperPrefab;

    private bool gameOver;

	void Awake()
	{
        ResolvePrefs();
	}

	void ResolvePrefs()
	{

		// If "version" is missing or below 2, the code writes version 2 and zeroes the highscore;
		// from then on this returns early and leaves the prefs unchanged.
		if(PlayerPrefs.HasKey("version"))
		{
			if(PlayerPrefs.GetInt("version") >= 2)
				return;

		}

		PlayerPrefs.SetInt("version", 2);
		PlayerPrefs.SetInt("highscore", 0);

	}
    
    public void Activate()
    {
    }

	/// <summary>
	/// Subscribed in Start and removed in OnDestroy, so a hidden overlay still follows the score.
	/// </summary>
	void Start()
	{
		UpdateLivesBar ();

		Score.OnScoreChange += UpdateScore;
		Score.OnLivesChange += UpdateLivesBar;
		Score.OnPlanetsChange += UpdatePlanets;
        Score.OnSkip += Skipped;
        Score.OnMultplierChange += ShowMultiplier;
        Score.OnRow += InARow;
        Score.OnFast += SoFast;
	
		// The initial refresh fills the HUD with the current values before any event fires.
		UpdateScore ();
		UpdateLivesBar ();
		UpdatePlanets ();
	}
	
	void OnDestroy()
	{
		Score.OnScoreChange -= UpdateScore;
		Score.OnLivesChange -= UpdateLivesBar;
		Score.OnPlanetsChange -= UpdatePlanets;
        Score.OnSkip -= Skipped;
        Score.OnMultplierChange -= ShowMultiplier;
        Score.OnRow -= InARow;
        Score.OnFast -= SoFast;
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	void UpdateScore()
	{
		scoreText.text = Score.score.ToString();
	}
	
	/// <summary>
	/// Children are walked in hierarchy order: the first Score.lives icons are filled and the rest
	/// are empty. For example, 2 lives with 3 icons gives filled, filled, empty. Every child needs
	/// an Image component.
	/// </summary>
	public void UpdateLivesBar()
	{
        int i = 0;
 
        foreach(Transform c in livesBar.transform)
        {
            var img = c.GetComponent<Image>();
            if(i >= Score.lives)
            {
                img.sprite = shipEmpty;
            }
            else
            {
                img.sprite = shipFilled;
            }
            i++;
        }
	}
	
	/// <summary>
	/// This overload refreshes the counter and then spawns a ScorePopper at the player. The popper
	/// shows Score.lastAddedScore and drifts away from the planet.
	/// </summary>
	public void UpdatePlanets(Vector3 planetPosition, Vector3 playerPosition)
	{
		UpdatePlanets();
        
        GameObject g = Instantiate(scorePopperPrefab, playerPosition, Quaternion.identity);
        g.GetComponent<ScorePopper>().Setup(Score.lastAddedScore, planetPosition);
	}
	
	public void UpdatePlanets()
	{
		planetCounterText.text = Score.planets.ToString();
	}
    
    void ShowMultiplier()
    {
        // SendMessage calls methods by name, so the multiplier object needs receivers named
        // SetMultiplier (given an int) and Target.
        multiplierUI.SendMessage("SetMultiplier", (int)Score.GetMultiplier());
        multiplierUI.SendMessage("Target", Game.instance.currentPlanet);
    }
    
    /// <summary>
    /// InARow, SoFast and Skipped each spawn their prefab at a ScreenManager anchor and parent it
    /// there; they differ only in which prefab and which anchor they use.
    /// </summary>
    public void InARow()
    {

        Transform inARowTransform = ScreenManager.instance.inARowTransform;
        Instantiate(inARowPrefab, inARowTransform.position, Quaternion.identity, inARowTransform);
    }
    
    public void SoFast()
    {
        Transform soFastTransform = ScreenManager.instance.soFastTransform;
        Instantiate(soFastPrefab, soFastTransform.position, Quaternion.identity, soFastTransform);
    }

	public void Skipped()
	{
        Transform skippedTransform = ScreenManager.instance.skippedTransform;
        Instantiate(skippedPrefab, skippedTransform.position, Quaternion.identity, skippedTransform);
	}

}
