/*
 * Animates one copy of the multiplier label under MultiplierLeadUI. The stable copy mirrors the
 * parent's text and a lightened colour at a fixed 0.8 alpha. The other copies fade at a random
 * speed, jittering and growing while the multiplier scale is above 0.09. When faded, they restart
 * from the centre with fresh text and colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplierParticleUI : MonoBehaviour
{
	private MultiplierLeadUI parent;
	private Text text;
	private RectTransform rect;
	private Color c;

	public bool stable;
	private float alpha;

	private void Start()
	{
		parent = GetComponentInParent<MultiplierLeadUI>();
		text = GetComponent<Text>();
		rect = GetComponent<RectTransform>();
		c = text.color;
		rect.localScale = Vector2.one;
		rect.anchoredPosition3D = Vector3.zero;
	}

	private void Update()
	{
		if (stable)
		{
			text.text = parent.currentText;
			c = parent.GetColor();
			c += Color.white * 0.3f;
			c.a = 0.8f;
			text.color = c;
		}
		else
		{
			if (parent.GetScale() > 0.09f)
			{
				rect.anchoredPosition += new Vector2(Random.value * 2f - 1f, Random.value * 2f - 1f) * 3f * (parent.GetScale() + 0.3f);
				rect.localScale += Vector3.one * Time.deltaTime * 1.2f * (parent.GetScale() + 0.3f);
			}
			// Alpha falls by one to two times deltaTime per frame, so a copy starting near 0.75
			// lasts about 0.4 to 0.75 seconds.
			alpha -= Time.deltaTime + Random.value * Time.deltaTime;
			c.a = alpha;
			text.color = c;
		}
		// Alpha starts at zero, so every copy, the stable one included, is reset on its first
		// frame. The stable copy never lowers its alpha after that.
		if (alpha <= 0f) Reset();
	}

	private void Reset() {
		c = parent.GetColor();
		text.text = parent.currentText;
		alpha = Random.Range(0.7f, 0.8f);
		rect.anchoredPosition3D = Vector3.zero;
		rect.localScale = Vector2.one;
	}
}
