/*
 * HUD for the timed mode. A coroutine runs a 3-2-1-LAUNCH countdown, calling Game.ReadyTimedMode
 * at "1" and StartTimedMode at "LAUNCH". Update shows the timer and the planet count against the
 * maximum and eases the bounced start text back to size. Score events spawn the same anchored
 * pop-ups as the normal HUD; the handlers are subscribed in Start and removed in OnDisable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimedScoreUI : MonoBehaviour {
    
    public Text countdownTimer;
    public Text startText;
    public Text planetsReached;
    
    public GameObject soFastPrefab;
    public GameObject skippedPrefab;
    public GameObject inARowPrefab;
    
    private Vector3 startTextOriginScale;
    
    void Start ()
    {
        StartCoroutine(Begin());
        
        Score.OnSkip += Skipped;
        Score.OnRow += InARow;
        Score.OnFast += SoFast;
        startTextOriginScale = startText.transform.localScale;
	}
    
    void OnDisable()
    {
        Score.OnSkip -= Skipped;
        Score.OnRow -= InARow;
        Score.OnFast -= SoFast;
    }
    
    IEnumerator Begin()
    {   
        planetsReached.color = Color.white;
        
        startText.text = string.Empty;
        
        // Timeline from Start: "3" at 0.5 s, "2" at 1.5 s, ready and "1" at 2.5 s, "LAUNCH!" at
        // 3.4–3.6 s, and the text is cleared 0.7 s after launch.
        yield return new WaitForSeconds(0.5f);
        startText.text = "3";
        BounceText();
        
        yield return new WaitForSeconds(1f);
        startText.text = "2";
        BounceText();
        
        yield return new WaitForSeconds(1f);
        Game.instance.ReadyTimedMode();
        startText.text = "1";
        BounceText();
        
        // The final step waits a random 0.9–1.1 s.
        yield return new WaitForSeconds(0.9f + Random.value * 0.2f);
        startText.color = Color.yellow;
        startText.text = "LAUNCH!";
        planetsReached.gameObject.SetActive(true);
        Game.instance.StartTimedMode();
        
        yield return new WaitForSeconds(0.7f);
        startText.text = string.Empty;
    }
    
    void BounceText()
    {
        // The text jumps to 3x scale, and Update shrinks it back.
        startText.transform.localScale = startTextOriginScale * 3f;
    }
	
	void Update ()
    {
        // Above 40 planets the count turns red, and from 26 to 40 it turns yellow. Only Begin sets
        // it back to white.
        if(Score.planets > 40)
        {
            planetsReached.color = Color.red;
        }
        else if(Score.planets > 25)
        {
            planetsReached.color = Color.yellow;
        }
        
        
        countdownTimer.text = Game.instance.GetTimerString();
        // With 12 planets reached, this reads "12/" followed by Game.instance.maxPlanets and "
        // PLANETS".
        planetsReached.text = string.Format("{0}/{1} PLANETS", Score.planets, Game.instance.maxPlanets);

        
        // Each frame closes deltaTime*3 of the gap to the original scale, about 5% per frame at 60
        // fps.
        startText.transform.localScale += (startTextOriginScale - startText.transform.localScale) * Time.deltaTime * 3f;
	}
    
    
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
