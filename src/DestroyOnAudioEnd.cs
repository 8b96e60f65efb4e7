/*
 * Destroys its own game object on the first frame, checked each Update, that its AudioSource is
 * not playing.
 */
using UnityEngine;

public class DestroyOnAudioEnd : MonoBehaviour {
    
    private AudioSource source;
	
	void Start ()
    {
        source = GetComponent<AudioSource>();
	}
	
	void Update ()
    {
        if(!source.isPlaying)
        {
            Destroy(gameObject);
        }
	}
}
