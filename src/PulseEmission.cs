/*
 * Pulses the renderer's emission between its starting color and 40% of it, with one full cycle
 * about every 2π/9 ≈ 0.7 s.
 */
using UnityEngine;

public class PulseEmission : MonoBehaviour
{
    private float angle = 0f;
    private Material material;
    private Color originalColor;
    private Color fadedColor;
    
    void Start()
    {
        material = GetComponent<Renderer>().material;
        originalColor = material.GetColor("_EmissionColor");
        fadedColor = originalColor * 0.4f;
    }
    
	// Update is called once per frame
	void Update () {
	     angle += Time.deltaTime * 9f;
         // This maps the sine from -1..1 to 0..1, so f = 0 gives the original color and f = 1
         // gives the faded one.
         float f = (Mathf.Sin(angle) + 1f) * 0.5f;
         
         material.SetColor("_EmissionColor", Color.Lerp(originalColor, fadedColor, f));
	}
}
