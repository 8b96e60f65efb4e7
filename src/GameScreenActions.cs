/*
 * Pause button hook that toggles Clock's pause state, except when the player is dead.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScreenActions : MonoBehaviour {

    public Text planetDebugText;
    

    public void TogglePause()
    {
        if (Game.instance.playerMode == Game.PlayerMode.dead) return;

        Clock.TogglePause();
    }


}
