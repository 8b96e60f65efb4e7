/*
 * Runs the game-over sequence. Trigger is subscribed to Score.OnGameOver in Start and removed in
 * OnDestroy. When it fires, it instantiates the normal or timed game-over prefab and starts
 * ScreenTimeline. The timeline raises goalAlpha, waits 2 s, starts the move to the menu scene and
 * calls End on the prefab's IStartEnd. It then lowers goalAlpha and destroys the UI 2 s later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameOverUI : MonoBehaviour {

    float showStatsTimer;
    bool triggered, ended;

    float alpha;
    float goalAlpha;

    public GameObject normalGameOverUIPrefab;
    public GameObject timedGameOverUIPrefab;

    GameObject instantiatedUI;
    IStartEnd currentController;

    void Start()
    {
        Score.OnGameOver += Trigger;
    }

    void OnDestroy()
    {
        Score.OnGameOver -= Trigger;
    }

    void Update()
    {

        if (!triggered) return;


        // alpha moves toward goalAlpha at 3 per second, so a full 0-to-1 change takes about a
        // third of a second.
        alpha = Mathf.MoveTowards(alpha, goalAlpha, Time.deltaTime * 3f);
    }

    IEnumerator ScreenTimeline()
    {
        goalAlpha = 1;
        yield return new WaitForSeconds(2);

        // The transition and End run together. The UI stays alive for another 2.1 s so it can
        // finish before being destroyed.
        Transition.instance.Scene("menu");
        currentController.End();

        yield return new WaitForSeconds(0.1f);

        goalAlpha = 0;

        yield return new WaitForSeconds(2);

        Destroy(instantiatedUI.gameObject);
    }

    void Trigger()
    {
        triggered = true;
        alpha = 0;

        GameObject prefab;
        if (Game.instance.gameMode == Game.GameMode.normal) {
            prefab = normalGameOverUIPrefab;
        } else  {
            prefab = timedGameOverUIPrefab;
        }

        instantiatedUI = Instantiate(prefab, this.transform);
        // The prefab needs a component implementing IStartEnd, because the timeline calls End on
        // it.
        currentController = instantiatedUI.GetComponent<IStartEnd>();

        StartCoroutine(ScreenTimeline());
    }

}
