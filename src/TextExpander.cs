/*
 * Every frame, sets the RectTransform's width to the Text's preferred width and leaves the height
 * unchanged, so the box fits the current string.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextExpander : MonoBehaviour
{
	private Text text;
	private RectTransform rect;

	void Start()
	{
		text = GetComponent<Text>();
		rect = GetComponent<RectTransform>();
	}

	void Update()
	{
		Vector2 sizeDelta = this.rect.sizeDelta;
        
        
        sizeDelta.x = text.preferredWidth;
        
		this.rect.sizeDelta = sizeDelta;
	}
}
