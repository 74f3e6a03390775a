using UnityEngine;

/// <summary>
/// One item of the shop: what it gives (_Count of gold or gems) and its price. Its button's click opens the buy popup.
/// </summary>
public class ShopInfo : MonoBehaviour {
	public enum Money {
		Gold,
		Gem
	}

	public Money _Money;
	public int _Count;
	public int _Price;

	void OnClick() {
		SellWindow.GetInstance().PopupOn(this);
	}
}
