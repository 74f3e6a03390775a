/*
 * Keeps a pending gold amount and gem amount across scenes, stored as one "gold+gem" string under
 * the "Present" key. Each setter reads the string, adds its amount to one part and writes both
 * parts back.
 */
using UnityEngine;

public class PresentManager : MonoBehaviour {

	static PresentManager instance;
	
	public static PresentManager GetInstance()
	{
		if(!instance)
		{
			instance = FindObjectOfType(typeof(PresentManager)) as PresentManager;
			if(!instance)
			{
				Debug.LogError("Singleton Error");
			}
		}
		return instance;
	}

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}

	public void SetPresent_Gold(string gold)
	{
		string temp =Syverio_DataManager.Shard.Load_Data("Present");
		int gold_data = 0;
		int gem_data = 0;
		if(temp != null)
		{
			string[] pdata = temp.Split('+');
			gold_data = int.Parse(pdata[0]);
			gem_data = int.Parse(pdata[1]);
		}
		// Example: with "100+5" stored, gold "50" saves "150+5". With nothing stored, both parts
		// start at 0. A non-numeric amount makes int.Parse throw before anything is saved.
		Syverio_DataManager.Shard.Save_Data("Present",(gold_data+int.Parse(gold)).ToString()+"+"+gem_data.ToString() );
	}
	
	public void SetPresent_Gem(string gem)
	{
		string temp =Syverio_DataManager.Shard.Load_Data("Present");
		int gold_data = 0;
		int gem_data = 0;
		if(temp != null)
		{
			string[] pdata = temp.Split('+');
			gold_data = int.Parse(pdata[0]);
			gem_data = int.Parse(pdata[1]);
		}
		Syverio_DataManager.Shard.Save_Data("Present",gold_data.ToString()+"+"+(gem_data+int.Parse(gem)).ToString() );
	}
	
}
