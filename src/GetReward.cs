/*
 * Shows a reward popup over the ranking window and pays it out when the popup closes.
 * RewardWindowOn keeps the gem and gold amounts, fills the labels and portrait, hides the ranking
 * window and slides the popup in. RewardWindowOff credits the kept amounts and slides the popup
 * out, handing RewardWindowOffEnd to the move to bring the ranking window back.
 */
using UnityEngine;

public class GetReward : MonoBehaviour {
		
	/// <summary>
	/// These amounts are set by RewardWindowOn and read by RewardWindowOff, which credits them.
	/// </summary>
	int _GetGold;
	int _GetGem;

	public UISprite _Photo;
	public UILabel _Rank;
	public UILabel _Reward;
	public GameObject _RewardEffect;
	public UIButton _RewardButton;
	public void RewardWindowOn(string name, string rank, int gem, int gold)
	{
		_GetGold = gold;
		_GetGem = gem;

		_Rank.text = rank;

		// A zero amount yields no line, and the newline is added only when both lines exist: gem
		// 10 and gold 5 give "J X 10\nG X 5", while gem 0 and gold 5 give just "G X 5".
		string Jewel_Diamond = gem == 0 ? string.Empty : "J X " + gem.ToString (); 
		string Gold = gold == 0 ? string.Empty : "G X " + gold.ToString ();
		string newLine = Jewel_Diamond == string.Empty || Gold == string.Empty ? string.Empty : "\n";
		_Reward.text = Jewel_Diamond + newLine + Gold;

		// The name is a character index as text, "0" to "10"; any other value clears the portrait
		// sprite.
		switch(name)
		{
		case "0" : _Photo.spriteName = "RankSprite_Jack"; break;
		case "1" : _Photo.spriteName = "RankSprite_Flora"; break;
		case "2" : _Photo.spriteName = "RankSprite_Hook"; break;
		case "3" : _Photo.spriteName = "RankSprite_Skull"; break;
		case "4" : _Photo.spriteName = "RankSprite_Baba"; break;
		case "5" : _Photo.spriteName = "RankSprite_Heath"; break;
		case "6" : _Photo.spriteName = "RankSprite_Tolphine"; break;
		case "7" : _Photo.spriteName = "RankSprite_Santa"; break;
		case "8" : _Photo.spriteName = "RankSprite_Tina"; break;
		case "9" : _Photo.spriteName = "RankSprite_ChunYang"; break;
		case "10": _Photo.spriteName = "RankSprite_Robo"; break;
		default  : _Photo.spriteName = string.Empty; break;
		}

		Ranking.GetInstance ()._RankingWindow.SetActive (false);
		Ranking.GetInstance ().RankingWindowInput (false);
		// The popup starts 2000 units to the right, and the -2000 move over 0.2 seconds brings it
		// back to x 0.
		transform.localPosition = Vector3.right * 2000;
		gameObject.SetActive(true);

		CMoveBy MoveAnimation = GetComponent<CMoveBy>();
		MoveAnimation.setting(new Vector3(-2000, 0, 0), 0.2f);
		MoveAnimation.clear();
		MoveAnimation.run();
	}
	
	public void TestOn() {
		RewardWindowOn ("1", "122", 10, 5);
	}

	public void RewardWindowOff()
	{
		Syverio_DataManager.Shard.Save_Data("Reward_Check", System.Boolean.FalseString);
		_RewardEffect.SetActive(false);
		// The button is disabled before the credit, so it cannot be pressed again while the popup
		// slides out.
		_RewardButton.isEnabled = false;
		GemManager.GetInstance().Add(_GetGem);
		CoinManager.GetInstance().Add(_GetGold);
		Ranking.GetInstance().RankingWindowInput(true);

		CMoveBy MoveAnimation = GetComponent<CMoveBy>();
		MoveAnimation.setting(new Vector3(-2000, 0, 0), 0.2f);
		// The popup moves another 2000 units left, and RewardWindowOffEnd is handed to the move as
		// its action.
		MoveAnimation.addAtion (new CAtion.ation (RewardWindowOffEnd));
		MoveAnimation.run();
	}

	void RewardWindowOffEnd()
	{
		Ranking.GetInstance ()._RankingWindow.SetActive (true);
		gameObject.SetActive(false);
	}
}
