/*
 * Shows the stored gold and gem parts when enabled, treating a missing value as "0+0". GetPresent
 * credits the given amounts and resets the store.
 */
using UnityEngine;

public class PresentWindow : MonoBehaviour {
	public	UILabel	gold_Label;
	public	UILabel	gem_Label;
	void OnEnable(){
		string data = Syverio_DataManager.Shard.Load_Data("Present");
		if(data == null)
			data = "0+0";
		string[] temp = data.Split('+');
		gold_Label.text = temp[0];
		gem_Label.text = temp[1];
	}
	
	public void GetPresent(int gold, int gem)
	{
		CoinManager.GetInstance().Add(gold);
		GemManager.GetInstance().Add(gem);
		Syverio_DataManager.Shard.Save_Data("Present","0+0" );
	}
}
