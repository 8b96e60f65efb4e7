using UnityEngine;

/// <summary>
/// Pulls its mode button back while that mode is open; the button pulled back before returns to its
/// place.
/// </summary>
public class ButtonRetractor : MonoBehaviour {
	public Vector3 retractOffset = new Vector3(0f, -40f, 0f);
	private static ButtonRetractor current;
	private Vector3 originPosition;
	private bool retracted;

	void Awake () {
		originPosition = transform.localPosition;
	}

	public void Retract() {
		if (current != null) {
			current.retracted = false;
		}
		current = this;
		retracted = true;
	}

	void Update () {
		Vector3 goal = retracted ? originPosition + retractOffset : originPosition;
		transform.localPosition = Vector3.Lerp(transform.localPosition, goal, Time.deltaTime * 10f);
	}
}
