/*
 * On Start, shifts the object by direction and then eases it back to where it was placed. Once it
 * is within 0.05 units it removes this component.
 */
using UnityEngine;

public class SlideInToPlace : MonoBehaviour {

	// Use this for initialization
    public Vector3 direction;
    private Vector3 originPosition;
    public float speed;
    
	void Start () {
        originPosition = transform.localPosition;
	    transform.localPosition += direction;
	}
	
	// Update is called once per frame
	void Update () {
        
        transform.localPosition = Vector3.Lerp(transform.localPosition, originPosition, Time.deltaTime * speed);
        
        if(Vector3.Distance(transform.localPosition, originPosition) < 0.05f)
        {
            // Destroy(this) removes only this component; the game object stays at its final
            // position.
            Destroy(this);
        }
	}
}
