/*
 * UI button hooks that forward the sound and music toggles to Sound.instance.
 */
using UnityEngine;

public class AudioActions : MonoBehaviour {

    public bool soundMusic;

    public void ToggleSound()
    {
        Sound.instance.ToggleSound();
    }

    public void ToggleMusic()
    {
        Sound.instance.ToggleMusic();
    }
}
