/*
 * Shows the game-over panel when Score.OnGameOver fires. It slides mainMesh in from 1000 units
 * right and fills the texts for the current game mode. It then blinks the score text, cycles the
 * star materials among the star renderers and spawns one particle. After about 3.5 s it fades to
 * the "menu" scene and slides the panel out to the left. Start must run before the event fires,
 * because it captures the resting position and the material list that the later steps use.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NormalGameOverUI : MonoBehaviour
{
	private bool triggered = false;
	private bool ended = false;
    private float alpha = 0;
    private float goalAlpha = 0;
    private CanvasGroup group;
    private bool showHighscore = false;
    
    public Transform mainMesh;
  
    public Text scoreText;
    public Text starsText;
    public Text planetsText;
    
    public GameObject planetsCountContainer;
    
    public GameObject highscoreParticle;
    public Transform particleHolder;
    
    private Vector3 originPosition;
    public Renderer[] starRenderers;
    private Material[] starMaterials;
    private int materialOffset = 0;
    
    bool isLooping;
    private float highScoreAlpha;
    private bool ending;
    
    void Start()
    {
        // The resting position is captured before the panel is hidden, and both the slide-in and
        // the slide-out are measured from it.
        originPosition = mainMesh.localPosition;
        mainMesh.gameObject.SetActive(false);
        Score.OnGameOver += ShowGameOverUI;
        
        // Reading .material gives each renderer its own material instance, and LoopHighScoreEffect
        // later hands these cached instances round among the renderers.
        starMaterials = new Material[starRenderers.Length];
        for(int i=0; i<starRenderers.Length; i++)
        {
            starMaterials[i] = starRenderers[i].material;
        }
    }
    
    void OnDestroy()
    {
        Score.OnGameOver -= ShowGameOverUI;
    }
    
    // Update is called once per frame
    void Update()
    {
        if(mainMesh.gameObject.activeInHierarchy) {
        if(ending==false) {
            // Lerping by deltaTime*9 each frame is an exponential ease: each frame it closes a
            // share of the remaining gap and never lands exactly.
            mainMesh.localPosition = Vector3.Lerp(mainMesh.localPosition, originPosition, Time.deltaTime * 9f);
        }
        else {
            // Sliding out targets 1000 units left of rest, and the panel is deactivated once it is
            // within 1 unit, which also stops this movement code.
            Vector3 offScreenPosition = originPosition + new Vector3(-1000f, 0f,0f);
            mainMesh.localPosition = Vector3.Lerp(mainMesh.localPosition, offScreenPosition, Time.deltaTime * 7f);
            if(Vector3.Distance(mainMesh.localPosition, offScreenPosition) < 1f) {
                mainMesh.gameObject.SetActive(false);
            }
        }
        }
        
        if(showHighscore==true)
        {
            // Alpha falls at 4 per second and snaps back to 1 once below 0.6, so one blink lasts
            // about 0.4 / 4 = 0.1 s.
            highScoreAlpha -= Time.deltaTime * 4f;
            if(highScoreAlpha < 0.6f)
            {
                highScoreAlpha = 1f;
            }
        }
        else
        {
            highScoreAlpha = 1f;
        }
        
        Color scoreCol = scoreText.color;
        scoreCol.a = highScoreAlpha;
        scoreText.color = scoreCol;
    }
    
    public void ShowGameOverUI()
    {
        mainMesh.gameObject.SetActive(true);
        
        // The panel starts 1000 units right of its resting spot, so Update slides it in.
        mainMesh.localPosition = originPosition + new Vector3(1000f, 0f,0f);
        
        ending = false;
        
        if(Game.instance.gameMode == Game.GameMode.normal)
        {
            scoreText.enabled = true;
            // The format gives group separators and at most one decimal place; for example, 12345
            // becomes "12,345 POINTS!" under a culture that uses commas.
            scoreText.text = string.Format("{0:#,###0.#}", Score.score) + " POINTS!";
            
            // The plural "S" is added only above one planet, so 0 gives "0 PLANET REACHED".
            string s = (Score.planets > 1) ? "S" : string.Empty;
            planetsText.text = Score.planets.ToString() + " PLANET" + s + " REACHED";
            starsText.text = "+ " + Score.GetStarsFromScore().ToString();
        }
        else
        {
            scoreText.enabled = false;
            planetsText.text = "FINAL TIME\n" + Game.instance.GetTimerString();
            starsText.text = "+ " + Score.GetStarsFromTime(Game.instance.timer).ToString();
        }
        
        // Nothing in this class sets showHighscore back to false, so the score keeps blinking
        // after the panel is shown.
        showHighscore = true;

        isLooping = true;
        StartCoroutine(LoopHighScoreEffect());
        StartCoroutine(SpawnParticles());
        
        StartCoroutine(Finish());
    }
    
    /// <summary>
    /// Timeline after showing: the menu fade starts at 3.5 s, the slide-out starts at 3.65 s and
    /// the material cycling stops at 3.85 s.
    /// </summary>
    IEnumerator Finish()
    {
        yield return new WaitForSeconds(3.5f);
        
        Transition.instance.FadeToScene ("menu");
        yield return new WaitForSeconds (0.15f);
        
		ending = true;

        yield return new WaitForSeconds(0.2f);
        
        isLooping = false;
    }
    
    /// <summary>
    /// Spawns one particle 0.6 s after the panel is shown, parented under particleHolder and reset
    /// to its local origin with no rotation and unit scale.
    /// </summary>
    IEnumerator SpawnParticles()
    {
        yield return new WaitForSeconds(0.6f);
        GameObject g = Instantiate(highscoreParticle, particleHolder.position, Quaternion.identity);
        g.transform.SetParent(particleHolder);
        g.transform.localScale = Vector3.one;
        g.transform.localEulerAngles = Vector3.zero;
        g.transform.localPosition = Vector3.zero;
    }
    
    /// <summary>
    /// Every 0.15 s each renderer takes the cached material one index further along. With 3
    /// renderers and an offset of 1, renderer 0 gets material 1 and renderer 2 gets material 0. The
    /// modulo keeps the index in range while materialOffset keeps growing. The coroutine restarts
    /// itself while isLooping is true.
    /// </summary>
    IEnumerator LoopHighScoreEffect()
    {
        yield return new WaitForSeconds(0.15f);
        
        materialOffset++;
        
        for(int i=0; i<starRenderers.Length; i++)
        {
            starRenderers[i].material = starMaterials[(i+materialOffset)%starRenderers.Length];
        }

        if(isLooping)
        {
            StartCoroutine(LoopHighScoreEffect());
        }
    }
}
