using UnityEngine;

public class RandomStartRotation : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		// Random roll around Z so identical copies don't line up.
		transform.Rotate(0, 0, Random.value * 360f);
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
}
