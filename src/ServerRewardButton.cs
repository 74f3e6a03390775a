/*
 * Shows one server reward of gold and gems on a button. Claiming it saves the reward id, adds both
 * amounts to the coin and gem managers and switches the button to its rewarded label.
 */
using UnityEngine;

public class ServerRewardButton : MonoBehaviour {

	public UILabel		_RewardLabel;
	public UILabel		_RewardedLabel;
	public UIButton		_Button;
	private int			_Reward_Gold;
	private int			_Reward_Gem;
	private string		_UniqueUD;

	public void EnableButton(string id, int gold, int gem) {
		_UniqueUD		= id;
		_Reward_Gold	= gold;
		_Reward_Gem		= gem;

		string gold_txt = string.Empty;
		string gem_txt	= string.Empty;

		// A zero or negative amount leaves its part out of the label.
		if ( 0 < gold ) {
			gold_txt = "G X " + gold.ToString();
		}
		if ( 0 < gem ) {
			gem_txt = "J X " + gem.ToString();
		}
		// The newline goes in only when both parts exist: gold 100, gem 0 gives "G X 100"; gold
		// 100, gem 2 gives the two lines "G X 100" and "J X 2".
		_RewardLabel.text = gold_txt + ((gold_txt!=string.Empty && gem_txt!=string.Empty) ? "\n" : string.Empty) + gem_txt;

		_RewardLabel.gameObject.SetActive(true);
		_RewardedLabel.gameObject.SetActive(false);
		_Button.isEnabled = true;
	}

	public void DisableButton() {
		_RewardLabel.gameObject.SetActive(false);
		_RewardedLabel.gameObject.SetActive(true);
		_Button.isEnabled = false;
	}

	public void GetReward() {
		Syverio_DataManager.Shard.Save_Data("UniqueUD", _UniqueUD);
		CoinManager.GetInstance().Add( _Reward_Gold );
		GemManager.GetInstance().Add ( _Reward_Gem );
		DisableButton();
	}
}
