/*
 * Polls each frame and shows audioCross while the sound or music channel chosen by isSound is
 * muted.
 */
using UnityEngine;

public class AudioToggleSprite : MonoBehaviour {

    public GameObject audioCross;
    public bool isSound;

    void Update()
    {
        if (isSound)
        {
            audioCross.SetActive(Sound.instance.soundMuted);
        }
        else
        {
            audioCross.SetActive(Sound.instance.musicMuted);
        }
    }
}
