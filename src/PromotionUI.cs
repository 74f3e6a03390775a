/*
 * Hides the promotion window it sits on when Close is called.
 */
using UnityEngine;

public class PromotionUI : MonoBehaviour {
	public void Close() {
		gameObject.SetActive(false);
	}
}
