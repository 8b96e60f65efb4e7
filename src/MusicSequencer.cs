/*
 * Plays one of several tracks, chosen each frame from the score multiplier, and switches between
 * them at the same playback position. It mutes or unmutes through Sound's OnToggle event.
 */
using UnityEngine;

public class MusicSequencer : MonoBehaviour
{
    public AudioClip[] tracks;
    AudioSource source;

    private void Start()
    {
        source = GetComponent<AudioSource>();
        source.clip = tracks[0];
        source.Play();

        Sound.instance.OnToggle += CheckAfterToggle;
        CheckAfterToggle();
    }

    void OnDestroy()
    {
        Sound.instance.OnToggle -= CheckAfterToggle;
    }

    void Update()
    {
        int multiplier = (int)Score.GetMultiplier();
        
        // The first threshold the multiplier falls below decides the track: with levels 5, 10 and
        // 20, a multiplier of 12 selects track 2. Q, W and E pick tracks 0 to 2 only for the frame
        // they are pressed, and only if an earlier branch has not already matched.
        if (Input.GetKeyDown(KeyCode.Q) || multiplier < levelTwo) {
            SetTrack(0);
        }

        else if (Input.GetKeyDown(KeyCode.W) || multiplier < levelThree) {
            SetTrack(1);
        } else if (Input.GetKeyDown(KeyCode.E) || multiplier < levelFour) {
            SetTrack(2);
        } else
        {
           SetTrack(3);
        }
    }

    void CheckAfterToggle()
    {
        source.volume = Sound.instance.musicMuted ? 0 : 1;
    }

    void SetTrack(int which)
    {
        // Copying the time keeps the new track in step with the old one.
        if (tracks[which] != source.clip) {
            float time = source.time;
            source.clip = tracks[which];
            source.time = time;
            source.Play();
        }
    }

    public int levelTwo;
    public int levelThree;
    public int levelFour;
}
