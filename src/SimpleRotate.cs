/*
 * Rotates the object each frame by rotate, in degrees per second, in local or world space. When
 * randomize is set, Start scales the rotation by 0.7–1.1 and flips its direction with even odds.
 * Overspin temporarily multiplies the speed by 12.
 */
using UnityEngine;

public class SimpleRotate : MonoBehaviour
{
	public Vector3 rotate = new Vector3(0, 0, 0);
    public bool randomize = false;
    public bool worldSpace = false;
    float spinMultiplier = 1f;
	
	// Use this for initialization
	void Start()
	{
        if(randomize)
        {
            rotate *= Random.Range(0.7f, 1.1f);

            if(Random.value > 0.5)
                rotate *= -1;
        }
	}
    
    public void Overspin()
    {
        spinMultiplier = 12f;
    }
	
	// Update is called once per frame
	void Update()
	{

        // The multiplier decays by 10 per second down to a floor of 1, so an Overspin of 12
        // returns to normal speed after 1.1 s.
        spinMultiplier = Mathf.Max(1f, spinMultiplier - Time.deltaTime * 10f);
        
        if(worldSpace)
            transform.Rotate(rotate * Time.deltaTime * spinMultiplier, Space.World);
        else
            transform.Rotate(rotate * Time.deltaTime * spinMultiplier);
	}
}
