/*
 * Keeps the coin balance in persistent storage under "Coin" as a decimal string and shows it on
 * six labels after every change. Add and Sub each load, change and save the stored value, refresh
 * the labels, and adjust a separate counter of coins gained or spent since the last
 * ResetRunTimeCoin. GetInstance finds the scene instance once and caches it.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour {
	private static CoinManager instance;

	public UILabel Play_Label;
	public UILabel Select_Label;
	public UILabel Sell_Label;
	public UILabel Quest_Label;
	public UILabel Stage_Label;
	public UILabel Ranking_Label;

	int _RunTimeCoin;

	/// <summary>
	/// Searches the scene only while no instance is cached; if none is found it logs an error and
	/// returns null.
	/// </summary>
	public static CoinManager GetInstance(){
		if(!instance)
		{
			instance = FindObjectOfType (typeof (CoinManager)) as CoinManager;
			if (!instance)
				Debug.LogError ("Singleton Error");
		}
		return instance;
	}

	void Awake (){
		string result = Syverio_DataManager.Shard.Load_Data("Coin");
		// With no stored balance, a starting amount is added; because this goes through Add, it
		// also counts toward the runtime counter.
		if(result == null) {
			Add(36363636);
		}

		ResetLabel();
	}

	public void Add(int _coin){
		string result = Syverio_DataManager.Shard.Load_Data("Coin");
		if(result == null)
			Syverio_DataManager.Shard.Save_Data("Coin", _coin.ToString());
		else
			Syverio_DataManager.Shard.Save_Data("Coin", (int.Parse(result) + _coin).ToString());
		ResetLabel ();

		_RunTimeCoin += _coin;
	}

	/// <summary>
	/// Returns false and saves nothing when no balance is stored or the result would be negative.
	/// For example, a balance of 5 with Sub(7) gives -2, so nothing changes.
	/// </summary>
	public bool Sub(int _coin){
		string str = Syverio_DataManager.Shard.Load_Data("Coin");
		if(str == null)
			return false;

		int value = int.Parse(str) - _coin;

		if(value < 0)
			return false;

		Syverio_DataManager.Shard.Save_Data("Coin", value.ToString());
		ResetLabel ();

		_RunTimeCoin -= _coin;

		return true;
	}

	void ResetLabel(){
		string result = Syverio_DataManager.Shard.Load_Data("Coin");
		if(result == null)
			result = "0";

		// The parent Animator receives "Get_Trigger" only for labels active in the hierarchy, but
		// every label's text is updated.
		if(Play_Label.gameObject.activeInHierarchy)
			Play_Label.transform.parent.GetComponent<Animator> ().SetTrigger("Get_Trigger");

		Play_Label.text = result;

		if(Select_Label.gameObject.activeInHierarchy)
			Select_Label.transform.parent.GetComponent<Animator> ().SetTrigger("Get_Trigger");

		Select_Label.text = result;

		if(Sell_Label.gameObject.activeInHierarchy)
			Sell_Label.transform.parent.GetComponent<Animator> ().SetTrigger("Get_Trigger");
		Sell_Label.text = result;

		if(Quest_Label.gameObject.activeInHierarchy)
			Quest_Label.transform.parent.GetComponent<Animator> ().SetTrigger("Get_Trigger");
		Quest_Label.text = result;

		if(Stage_Label.gameObject.activeInHierarchy)
			Stage_Label.transform.parent.GetComponent<Animator> ().SetTrigger("Get_Trigger");
		Stage_Label.text = result;
		if(Ranking_Label.gameObject.activeInHierarchy)
			Ranking_Label.transform.parent.GetComponent<Animator> ().SetTrigger("Get_Trigger");
		Ranking_Label.text = result;
	}

	public int GetRunTimeCoin() {
		return _RunTimeCoin;
	}

	public void ResetRunTimeCoin()  {
		_RunTimeCoin = 0;
	}

}
