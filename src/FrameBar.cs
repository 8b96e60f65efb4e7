/*
 * Sizes and colours one bar of the frame-time graph from a frame duration given in seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrameBar : MonoBehaviour
{
	private float time; //ms
	private RectTransform rect;

	// Use this for initialization
	void Start()
	{

	}

	public void SetTime(float seconds)
	{
		if (rect == null) rect = GetComponent<RectTransform>();

		time = seconds * 1000;
		float fps = 1000f / time;

		// Maps fps linearly from the 55..20 range onto widths 30..60, so slower frames draw longer
		// bars: 60 fps gives 25.7 and 20 fps gives 60.
		float b = scale(55, 20, 30, 60, fps);
		b = Mathf.Clamp(b, 20, 100);

		rect.sizeDelta = new Vector2(b, 8f);

		Color c;
		if (fps > 40)
		{
			c = Color.green;
		}
		else if (fps > 25)
		{
			c = Color.yellow;
		}
		else
		{
			c = Color.red;
		}

		GetComponent<Image>().color = c;
	}

	float scale(float OldMin, float OldMax, float NewMin, float NewMax, float OldValue)
	{
		float OldRange = (OldMax - OldMin);
		float NewRange = (NewMax - NewMin);
		float NewValue = (((OldValue - OldMin) * NewRange) / OldRange) + NewMin;

		return NewValue;
	}
}
