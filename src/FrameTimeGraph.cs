using UnityEngine;

public class FrameTimeGraph : MonoBehaviour
{
	public GameObject frameBarPrefab;

	// Use this for initialization
	void Start()
	{

	}

	public void UpdateUI()
	{
		GameObject newBar;

		//conserve memory by reusing the oldest bar
		if (transform.childCount > 69)
		{
			newBar = transform.GetChild(0).gameObject;
			newBar.transform.SetAsLastSibling();
		}
		else
		{
			//instantiate a new frameBar
			newBar = GameObject.Instantiate(frameBarPrefab);
			newBar.transform.SetParent(gameObject.transform);
		}

		//set the last frames timestep (in seconds)
		newBar.SendMessage("SetTime", Time.deltaTime);
	}
}
