using UnityEngine;

/// <summary>
/// A mode of the main menu; NewMainMenuController forwards its buttons, drags and scroll position to
/// the active one.
/// </summary>
public interface ISubmenu {
	void Initialize(NewMainMenuController controller);
	void OnNextPressed();
	void OnButtonPress();
	void Flick(int direction);
	void OnPress();
	void OnRelease();
	void UpdateScroll(Vector2 position, Vector2 normalizedPosition);
}
