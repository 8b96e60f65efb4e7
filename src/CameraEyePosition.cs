using UnityEngine;

public class CameraEyePosition : MonoBehaviour
{
	bool isOn;
	// Use this for initialization
	void Start()
	{
		isOn = true;
	}

	// Update is called once per frame
	void Update()
	{

	}

	//dev purpose only!
	void OnDrawGizmos()
	{
		if (isOn)
		{
			Gizmos.DrawLine(Camera.main.transform.position, transform.position);
			print(Camera.main.WorldToScreenPoint(transform.position));
		}
	}
}
