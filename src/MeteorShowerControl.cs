/*
 * Runs a meteor shower particle effect. Trigger turns it on for 7 seconds, during which the
 * emission multiplier climbs by 20 per second up to 120; afterwards it falls back to 0 at the same
 * rate. Start picks one of the gradients at random for the particle colour.
 */
using UnityEngine;

public class MeteorShowerControl : MonoBehaviour {

    private ParticleSystem.EmissionModule emission;
    private ParticleSystem.ColorOverLifetimeModule colors;

    public Gradient[] gradients;

    public bool isOn;

    private float switchTimer;

    private void Start() {
        emission = GetComponent<ParticleSystem>().emission;
        colors = GetComponent<ParticleSystem>().colorOverLifetime;
        colors.color = gradients[UnityEngine.Random.Range(0, gradients.Length)];
    }

    private void Update() {
        if (switchTimer > 0)
            switchTimer -= Time.deltaTime;
        else
            isOn = false;

        if (isOn) {
            emission.rateOverTimeMultiplier = Mathf.Min(emission.rateOverTimeMultiplier + Time.deltaTime * 20, 120);
        } else {
            emission.rateOverTimeMultiplier = Mathf.Max(emission.rateOverTimeMultiplier - Time.deltaTime * 20, 0);
        }
    }

    public void Trigger() {
        switchTimer = 7.0f;
        isOn = true;
    }
}
