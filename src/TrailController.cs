/*
 * Drives the player's trail particles. Trail size, lifetime and noise, glow size and shard speed
 * follow the score multiplier through Score.OnMultplierChange. End stops all emission and destroys
 * the object 2.5 seconds later. The handler is added in Start and removed in OnDestroy.
 */
using UnityEngine;

public class TrailController : MonoBehaviour {
    public ParticleSystem trail;
    public ParticleSystem glow;
    public ParticleSystem shards;

    private bool dead;
    private float deathTimer;

    void Start() {
        Score.OnMultplierChange += MultiplierChanged;

        // Applies the current multiplier at once instead of waiting for the first change.
        MultiplierChanged();
    }

    void OnDestroy() {
        Score.OnMultplierChange -= MultiplierChanged;
    }

    private void Update() {
        if (dead) {
            deathTimer -= Time.deltaTime;
        }

        // deathTimer starts at 0 and only counts down after End, so the object can't be destroyed
        // before End is called.
        if (deathTimer < 0) {
            Destroy(gameObject);
        }
    }

    void MultiplierChanged() {
        ParticleSystem.MainModule trailMain = trail.main;
        // Each value grows linearly with the multiplier up to a cap; e.g. multiplier 10 gives
        // trail size 0.24, lifetime 0.8 and noise strength 0.02.
        trailMain.startSize = Mathf.Min(1f, Score.GetMultiplier() * 0.004f + 0.2f);
        trailMain.startLifetime = Mathf.Min(1f, Score.GetMultiplier() * 0.03f + 0.5f);
        ParticleSystem.NoiseModule trailNoise = trail.noise;
        trailNoise.strength = Mathf.Min(0.09f, Score.GetMultiplier() * 0.002f);

        ParticleSystem.MainModule glowMain = glow.main;
        glowMain.startSize = Mathf.Min(1f, Score.GetMultiplier() * 0.008f + 0.25f);

        ParticleSystem.MainModule shardsMain = shards.main;
        shardsMain.startSpeed = Mathf.Min(3f, Score.GetMultiplier() * 0.02f + 0.25f);
    }

    public void End() {
        dead = true;
        deathTimer = 2.5f;

        ParticleSystem.EmissionModule emission = trail.emission;
        // Only emission stops here, so particles already alive can play out during the delay
        // before the object is destroyed.
        emission.rateOverDistance = 0;
        emission.rateOverTime = 0;
        emission = glow.emission;
        emission.rateOverDistance = 0;
        emission.rateOverTime = 0;
        emission = shards.emission;
        emission.rateOverDistance = 0;
        emission.rateOverTime = 0;
    }
}
