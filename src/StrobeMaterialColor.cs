/*
 * Every frame, gives the material a random main color and a random emission color, each at full
 * brightness with any hue and saturation.
 */
using UnityEngine;

public class StrobeMaterialColor : MonoBehaviour {
    
    Material m;
	
	void Start () {
	    m = GetComponent<Renderer>().material;
	}
	
	void Update () {
	    m.SetColor("_Color", Random.ColorHSV(0f, 1f, 0f, 1f, 1f, 1f));
        m.SetColor("_EmissionColor", Random.ColorHSV(0f, 1f, 0f, 1f, 1f, 1f));
	}
}
