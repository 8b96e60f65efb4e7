/*
 * Shifts the cloud hue over time by writing an ever-increasing _Hue, at 0.01 per second, to this
 * renderer's own material instance.
 */
using UnityEngine;

public class CloudBackground : MonoBehaviour {

    private float hue;
    private float hueSpeed = 0.01f;

    private Material m;

    private void Start() {
        m = GetComponent<Renderer>().material;
    }

    private void Update() {
        hue += Time.deltaTime * hueSpeed;

        m.SetFloat("_Hue", hue);
    }
}
