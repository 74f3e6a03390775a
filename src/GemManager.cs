/*
 * Keeps the player's gem count as a decimal string under the saved key "Gem" and shows it in every
 * label in _Labels. Awake saves "0" when the key was never saved. Add and Sub rewrite the saved
 * value and then the labels. Sub refuses any spend that would take the count below zero. Other
 * code reaches the one scene instance through GetInstance.
 */
using UnityEngine;

public class GemManager : MonoBehaviour {
	private static GemManager instance;

	public UILabel[] _Labels;

	public static GemManager GetInstance(){
		if(!instance)
		{
			instance = FindObjectOfType (typeof (GemManager)) as GemManager;
			if (!instance)
				Debug.LogError ("Singleton Error");
		}
		return instance;
	}

	void Awake (){
		if(Syverio_DataManager.Shard.Load_Data("Gem") == null)
			Syverio_DataManager.Shard.Save_Data("Gem", "0");

		ResetLabel();
	}

	public void Add(int _gem){
		string result = Syverio_DataManager.Shard.Load_Data("Gem");
		if(result == null)
			Syverio_DataManager.Shard.Save_Data("Gem", _gem.ToString());
		else
			Syverio_DataManager.Shard.Save_Data("Gem", (int.Parse(result) + _gem).ToString());
		ResetLabel ();
	}

	public bool Sub(int _gem){
		string str = Syverio_DataManager.Shard.Load_Data("Gem");
		if(str == null)
			return false;

		// Example: with 5 saved, Sub(7) gives -2, so it returns false and leaves the saved count
		// and the labels as they were.
		int value = int.Parse(str) - _gem;

		if(value < 0)
			return false;

		Syverio_DataManager.Shard.Save_Data("Gem", value.ToString());
		ResetLabel ();

		return true;
	}

	void ResetLabel(){
		string result = Syverio_DataManager.Shard.Load_Data("Gem");
		if(result == null)
			result = "0";

		foreach(UILabel label in _Labels) {
			// Only a label that is showing and whose parent has an Animator gets the Get_Trigger
			// pulse; every label gets the new text.
			if(label.gameObject.activeInHierarchy && label.transform.parent.GetComponent<Animator>() != null)
				label.transform.parent.GetComponent<Animator> ().SetTrigger("Get_Trigger");
			label.text = result;
		}
	}
}
