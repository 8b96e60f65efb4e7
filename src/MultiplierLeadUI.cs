/*
 * Drives the score multiplier label. It spawns a particle system and five text children, and only
 * the last child is marked stable. Each frame it eases its own scale toward a size that grows with
 * the multiplier and keeps the particles just in front of the target object. The children read
 * currentText, GetScale and GetColor from here.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplierLeadUI : MonoBehaviour
{
	public GameObject multiplierParticleSystemPrefab;
	public GameObject multiplierParticleSystem;
	public GameObject multiplierTextPrefab;

	private int currentMultiplier;
	public string currentText;
	public Gradient gradient;

	private RectTransform rect;
	private GameObject target;

	private void Start()
	{
		Debug.Log("yeah");
		multiplierParticleSystem = Instantiate(multiplierParticleSystemPrefab);
		rect = GetComponent<RectTransform>();
		currentMultiplier = 1;
		currentText = "1X";
		int count = 5;
		for (int i = 0; i < count; i++)
		{
			var go = Instantiate(multiplierTextPrefab, transform);
			if (i == count - 1)
			{
				go.GetComponent<MultiplierParticleUI>().stable = true;
			}
		}
	}

	private void Update()
	{
		// The desired scale runs from 0.7 at scale 0 to 1.1 at scale 1. Easing by ten times
		// deltaTime closes most of the gap within a fraction of a second.
		Vector3 desired = (0.7f + GetScale() * 0.4f) * Vector3.one;
		rect.localScale += (desired - rect.localScale) * Time.deltaTime * 10f;
		if (target != null)
		{
			multiplierParticleSystem.transform.position = target.transform.position + Vector3.back * 0.6f;
		}
	}

	public Color GetColor() {
		return gradient.Evaluate(GetScale());
	}

	public float GetScale()
	{
		// A multiplier of 25 gives 0.5, and any value of 50 or more is capped at 1.
		return Mathf.Clamp((float)currentMultiplier / 50f, 0f, 1f);
	}

	public void Target(GameObject newTarget) {
		target = newTarget;
	}

	public void SetMultiplier(int mult) {
		// Halving the scale on each change makes Update visibly ease it back up to the desired
		// size.
		rect.localScale = rect.localScale * 0.5f;
		currentMultiplier = mult;
		currentText = currentMultiplier + "X";
	}
}
