using UnityEngine;

/// <summary>
/// The shop's item list; its buttons are locked while a popup is open.
/// </summary>
public class ShopWindow : MonoBehaviour {
	public void InputActive(bool active) {
		foreach(UIButton button in GetComponentsInChildren<UIButton>(true))
			button.isEnabled = active;
	}
}
