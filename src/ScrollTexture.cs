using UnityEngine;

public class ScrollTexture : MonoBehaviour
{
    /// <summary>
    /// magY is never read; the scroll speed is fixed at 0.1 UV per second.
    /// </summary>
    public float magY = 0.1f;
    Material mat;
    float offY = 0f;
    
	
	// Use this for initialization
	void Start () {
	    mat = GetComponent<Renderer>().material;
	}
	
	// Update is called once per frame
	void Update () {
	    // The offset keeps growing without wrapping, so a very long run loses float precision.
	    offY -= Time.deltaTime * 0.1f;
        mat.SetTextureOffset("_MainTex", new Vector2(0, offY));
	}
}
