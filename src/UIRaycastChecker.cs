using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class UIRaycastChecker : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// Logs every UI object under the pointer on each left-button press, including those behind
		// the topmost. Requires EventSystem.current.
		if(Input.GetMouseButtonDown(0))
		{
			//this section goes through the creation of the raycastall screen hit
			PointerEventData ped = new PointerEventData(EventSystem.current);
			ped.position = Input.mousePosition;
			List<RaycastResult> hits = new List<RaycastResult>();
			EventSystem.current.RaycastAll(ped, hits);

			if (hits.Count > 0)
			{
				print ("---------- FIRED UI CLICK ------");

				for (int i = 0; i < hits.Count; i++)
				{
					RaycastResult current = hits[i];
					print("Hit something: " + current.gameObject.name);
				}
			}
		}
	}
}
