/*
 * Meets the ISubmenu contract with empty handlers, so every menu input routed to this submenu is
 * accepted and ignored.
 */
using UnityEngine;

public class InfoSubmenu : MonoBehaviour, ISubmenu {
	public void Initialize(NewMainMenuController controller) {
	}

	public void OnNextPressed() {
	}

	public void OnButtonPress() {
	}

	public void Flick(int direction) {
	}

	public void OnPress() {
	}

	public void OnRelease() {
	}

	public void UpdateScroll(Vector2 newPosition, Vector2 normalizedPosition) {
	}
}
