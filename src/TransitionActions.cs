/*
 * UI button hooks that forward scene changes to Transition.instance and game start to
 * ScreenManager.instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TransitionActions : MonoBehaviour {

    public void Scene(string name)
    {
        Transition.instance.Scene(name);
    }

    public void Screen(string name)
    {
    }

    public void StartGame()
    {
        ScreenManager.instance.StartGame();
    }

}
