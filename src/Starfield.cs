/*
 * Creates 700 star particles in a box in front of the object and drifts them downward each frame.
 * Stars that leave the box's bottom, left or right wrap to the opposite side. Positions live in
 * the points array and are pushed to the ParticleSystem with SetParticles after each change.
 */
using UnityEngine;

public class Starfield : MonoBehaviour {

    int maxStars;
    ParticleSystem.Particle[] points;
    ParticleSystem particles;

    public int universeSize = 10;
    public Vector3 spawnCube = new Vector3(20, 30, 20);

    public float zOffset = 10;

    void Create() {
        maxStars = 700;
        points = new ParticleSystem.Particle[maxStars];
        for (int i = 0; i < maxStars; i++) {
            points[i].position = RandomInsideCube();
            // Sizes are 0.1–0.55 and colours have any hue, saturation 0.3–0.7 and value 0.8. About
            // one star in ten is moved 25 units along -z and made larger.
            points[i].startSize = UnityEngine.Random.Range(0.1f, 0.55f);
            points[i].startColor = UnityEngine.Random.ColorHSV(0, 1, 0.3f, 0.7f, 0.8f, 0.8f);
            if (UnityEngine.Random.value > 0.9) {
                points[i].position -= Vector3.forward * 25;
                points[i].startSize = .65f;
            }
            points[i].angularVelocity = 3;
            points[i].velocity = new Vector3(0, 200, 300);
        }

        particles = gameObject.GetComponent<ParticleSystem>();
        ParticleSystem.VelocityOverLifetimeModule velMod = particles.velocityOverLifetime;
        velMod.y = new ParticleSystem.MinMaxCurve() { constantMax = 10 };

        particles.SetParticles(points, points.Length);
    }

    void Start() {
        Create();
    }

    Vector3 RandomInsideCube() {
        Vector3 a = new Vector3(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value);

        //distribution filter
        if (Mathf.PerlinNoise(a.x * 6 + 5, a.y * 6 + 5 + a.z * 1) < 0.5) {
            return RandomInsideCube();
        }

        // Maps 0..1 to a box of spawnCube size, centred at zOffset along z; e.g. y 0.25 with
        // height 30 gives -7.5.
        a.Scale(spawnCube);
        a -= spawnCube * 0.5f;
        a += zOffset * Vector3.forward;

        return a;
    }

    void OnDrawGizmos() {
        Vector3 v = new Vector3(transform.position.x, transform.position.y, 0);
        Gizmos.DrawWireCube(Vector3.zero + Vector3.forward * zOffset + v, spawnCube);

    }

    void Update() {
        particles.time += Time.deltaTime;

        Vector3 move = Vector3.up * -0.75f * Time.deltaTime;

        int wraps = 0;
        for (int i = 0; i < points.Length; i++) {
            points[i].position += move;

            // Once more than ten wraps happen in a frame the loop stops, and the remaining stars
            // stay unmoved until the next frame.
            if (wraps > 10)
                break;

            Vector3 spawnPoint = transform.position + zOffset * Vector3.forward;
            Vector3 halfBounds = spawnCube * 0.5f;

            // Only the bottom edge wraps vertically, since stars only move down.
            if (points[i].position.y < (spawnPoint - halfBounds).y) {
                points[i].position += Vector3.up * spawnCube.y;
                wraps++;
            }
            if (points[i].position.x < (spawnPoint - halfBounds).x) {
                points[i].position += Vector3.right * spawnCube.x;
                wraps++;
            }
            if (points[i].position.x > (spawnPoint + halfBounds).x) {
                points[i].position -= Vector3.right * spawnCube.x;
                wraps++;
            }
        }

        particles.SetParticles(points, points.Length);
    }
}
