/*
 * Destroys its own game object timer seconds after Start, by waiting inside a coroutine that Start
 * launches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyTimer : MonoBehaviour
{
    public float timer = 5f;
    
	// Use this for initialization
	void Start()
	{
		StartCoroutine(DestroyAfterTimer());
	}
    
    IEnumerator DestroyAfterTimer()
    {
        // The coroutine runs up to here as soon as it is started, so timer is read once and later
        // changes to it do not alter the wait.
        yield return new WaitForSeconds(timer);
        Destroy(this.gameObject);
    }
}
