/*
 * Each frame reads the score multiplier and retunes the attached particle system. The colour
 * gradient switches at multipliers 20 and 32, while speed, size and emission rate rise linearly
 * with a 0 to 1 scale.
 */
using UnityEngine;

public class MultiplierParticleSystem : MonoBehaviour
{
	private MultiplierLeadUI lead;
	private ParticleSystem particles;
	public Gradient a;
	public Gradient b;
	public Gradient c;

	private void Start() {
		particles = GetComponent<ParticleSystem>();
	}

	private void Update() {
		var m = (int)Score.GetMultiplier();
		// The scale starts rising above multiplier 4 and reaches 1 at 54. For example, 29 gives
		// 0.5, so speed is 3.5, size is 0.3 and emission is 25 per second.
		var scale = Mathf.Clamp((m - 4) / 50f, 0f, 1f);
		
		// The particle module structs write straight through to the particle system, so assigning
		// their fields is enough.
		var col = particles.colorOverLifetime;
		if (m < 20) {
			col.color = a;		
		} else if (m < 32) {
			col.color = b;
		} else {
			col.color = c;
		}

		var main = particles.main;
		main.startSpeedMultiplier = 1.5f + scale * 4f;
		main.startSizeMultiplier = scale * 0.2f + 0.2f;

		var emission = particles.emission;
		emission.rateOverTimeMultiplier = scale * 10f + 20f;
	}
}
