/*
 * Cycles an array of textures through one material slot on this object's renderer at a fixed frame
 * rate, then holds the last image for a pause before restarting at the first. Update advances
 * frames from accumulated time, and a coroutine ends each pause by resetting the index and
 * clearing the wait flag that Update checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ImageFlipbook : MonoBehaviour {
	[Space(10)]
	public int framerate = 16;
	public float loopDelay = 1.5f;

	[Space(10)]
	public string materialTextureName = "_EmissionMap";
	public Texture2D[] images;


	Material material;
	bool loopWaiting = false;
	float frameInterval;
	float frameTimer = 0;
	int frameIndex = 0;


	void Start() {

		// For example, a framerate of 16 gives 0.0625 seconds per frame.
		frameInterval = 1f / (float)framerate;

		material = GetComponent<Renderer>().material;
	}


	void Update() {

		if(loopWaiting) {
			return;
		}

		frameTimer += Time.deltaTime;

		if(frameTimer > frameInterval) {
			// Subtracting the interval instead of zeroing the timer carries leftover time into the
			// next frame, so the average rate holds.
			frameTimer -= frameInterval;

			frameIndex += 1;

			// Reaching index Length - 1 starts the pause, and the texture set just below is that
			// last image, which stays up for loopDelay seconds.
			if(frameIndex >= images.Length - 1) {
				loopWaiting = true;
				frameTimer = 0;
				StartCoroutine(WaitLoopDelay());
			}

			material.SetTexture(materialTextureName, images[frameIndex]);
		}
	}

	IEnumerator WaitLoopDelay() {
		yield return new WaitForSeconds(loopDelay);

		loopWaiting = false;

		frameIndex = 0;
		material.SetTexture(materialTextureName, images[frameIndex]);
	}
}
