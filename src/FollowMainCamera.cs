/*
 * Keeps this object at a fixed offset from the main camera. The offset is captured in Start, and
 * LateUpdate reapplies it after the camera has moved that frame. Only position follows, not
 * rotation.
 */
using UnityEngine;

public class FollowMainCamera : MonoBehaviour {

    Vector3 originalOffset;

	void Start () {
        originalOffset = transform.position - Camera.main.transform.position;
	}
	
	void LateUpdate () {
        transform.position = Camera.main.transform.position + originalOffset;
	}
}
