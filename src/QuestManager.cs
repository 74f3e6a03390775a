/*
 * A scene singleton owns the daily quest chains in Quests and the master quests in Master_Quests.
 * On Awake it compares the saved date string with today's and resets every slot of every chain
 * when they differ or none is saved. SetQuest adds progress to the first open slot of a daily
 * chain. SetMasterQuest routes a stat to a group of master quests and reports each full one as an
 * achievement. isReward tells the UI whether any reward is waiting.
 */
using UnityEngine;

public class QuestManager : MonoBehaviour{

	private static QuestManager instance;
	public Quest[] Quests;
	public Quest[] Master_Quests;
	
	/// <summary>
	/// The instance is found lazily with FindObjectOfType and cached. When none exists, this logs
	/// an error and returns null.
	/// </summary>
	public static QuestManager GetInstance()
	{
		if(!instance)
		{
			instance = FindObjectOfType(typeof(QuestManager)) as QuestManager;
			
			if(!instance)
			{
				Debug.LogError("Singleton Error");
				
				return null;
			}
		}
		
		return instance;
	}

	void Awake(){
		Setting();
	}
	
	void Setting()
	{
		string time = Syverio_DataManager.Shard.Load_Data("QuestTime");
		
		if(time == null)
		{
			Reset();
			return;
		}
		
		// ToString("d") gives the short date in the current culture. The reset therefore happens
		// on the first Awake whose date string differs from the saved one.
		if(CheckTime(time, System.DateTime.Now.ToString("d")))
			Reset();
	}

	void Reset()
	{
		// Today's date is saved first. Then each chain head is walked through _NextQuest, so the
		// hidden follow-up slots are cleared as well.
		Syverio_DataManager.Shard.Save_Data("QuestTime", System.DateTime.Now.ToString("d"));

		for(int i=0;i<Quests.Length;i++)
		{
			for(Quest quest = Quests[i]; quest != null; quest = quest._NextQuest)
				quest.ResetQuest();
		}
	}
	
	/// <summary>
	/// A true result means the dates differ and a reset is due.
	/// </summary>
	bool CheckTime(string Past, string Now)
	{
		if(Past == Now)
			return false;
		
		return true;
	}

	/// <summary>
	/// The search stops at the first full, unclaimed slot, checking daily quests before master
	/// quests. Only the array entries are checked, not slots reached through _NextQuest.
	/// </summary>
	public bool isReward()
	{
		for(int i=0;i<Quests.Length;i++)
		{
			if(Quests[i].isReward())
			{
				return true;
			}
		}

		for(int i=0;i<Master_Quests.Length;i++)
		{
			if(Master_Quests[i].isReward())
			{
				return true;
			}
		}

		return false;
	}

	public void SetQuest(int index, int count)
	{
		Quest quest = Quests[index];
		// The walk skips slots that are full and already claimed (full with isReward false) and
		// stops at the chain's last slot. Example: if the head is full and claimed and the second
		// slot is at 2 of 5, the count goes to the second slot. A full, unclaimed head stops the
		// walk, and AddCount then ignores the count.
		while(quest._NextQuest != null && quest.isFull() && !quest.isReward())
			quest = quest._NextQuest;
		quest.AddCount(count);
	}

	/// <summary>
	/// The index picks a group. Indices 1, 3 and 5 overwrite counts with SetCount in Master_Quests
	/// 0–5, 12–16 and 22–26. Indices 2, 4 and 6 add with AddCount to 6–11, 17–21 and 27–31. Indices
	/// 7 to 12 each set one quest, 32 to 37, and any other index does nothing. Every quest in a
	/// group gets the same value, so which ones fill depends on each quest's own _EndQuest._Count.
	/// </summary>
	public void SetMasterQuest(int index, int count)
	{
		switch(index)
		{
		case 1:
			// The achievement number matches the array position. It is sent on every call while
			// the quest is full, not only the first time.
			Master_Quests[0].SetCount(count);
			if(Master_Quests[0].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(0);

			Master_Quests[1].SetCount(count);
			if(Master_Quests[1].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(1);
			
			Master_Quests[2].SetCount(count);
			if(Master_Quests[2].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(2);
			
			Master_Quests[3].SetCount(count);
			if(Master_Quests[3].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(3);
			
			Master_Quests[4].SetCount(count);
			if(Master_Quests[4].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(4);

			Master_Quests[5].SetCount(count);
			if(Master_Quests[5].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(5);
			break;
		case 2:
			// In the add groups the count builds up across calls; in the set groups the count
			// passed in is the current total.
			Master_Quests[6].AddCount(count);
			if(Master_Quests[6].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(6);

			Master_Quests[7].AddCount(count);
			if(Master_Quests[7].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(7);
			
			Master_Quests[8].AddCount(count);
			if(Master_Quests[8].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(8);
			
			Master_Quests[9].AddCount(count);
			if(Master_Quests[9].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(9);
			
			Master_Quests[10].AddCount(count);
			if(Master_Quests[10].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(10);
			
			Master_Quests[11].AddCount(count);
			if(Master_Quests[11].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(11);
			break;
		case 3:
			Master_Quests[12].SetCount(count);
			if(Master_Quests[12].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(12);
			
			Master_Quests[13].SetCount(count);
			if(Master_Quests[13].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(13);
			
			Master_Quests[14].SetCount(count);
			if(Master_Quests[14].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(14);
			
			Master_Quests[15].SetCount(count);
			if(Master_Quests[15].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(15);
			
			Master_Quests[16].SetCount(count);
			if(Master_Quests[16].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(16);
			break;
		case 4:
			Master_Quests[17].AddCount(count);
			if(Master_Quests[17].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(17);
			
			Master_Quests[18].AddCount(count);
			if(Master_Quests[18].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(18);
			
			Master_Quests[19].AddCount(count);
			if(Master_Quests[19].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(19);

			Master_Quests[20].AddCount(count);
			if(Master_Quests[20].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(20);

			Master_Quests[21].AddCount(count);
			if(Master_Quests[21].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(21);
			break;
		case 5:
			Master_Quests[22].SetCount(count);
			if(Master_Quests[22].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(22);
			
			Master_Quests[23].SetCount(count);
			if(Master_Quests[23].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(23);
			
			Master_Quests[24].SetCount(count);
			if(Master_Quests[24].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(24);
			
			Master_Quests[25].SetCount(count);
			if(Master_Quests[25].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(25);
			
			Master_Quests[26].SetCount(count);
			if(Master_Quests[26].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(26);
			break;
		case 6:
			Master_Quests[27].AddCount(count);
			if(Master_Quests[27].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(27);
			
			Master_Quests[28].AddCount(count);
			if(Master_Quests[28].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(28);
			
			Master_Quests[29].AddCount(count);
			if(Master_Quests[29].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(29);
			
			Master_Quests[30].AddCount(count);
			if(Master_Quests[30].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(30);
			
			Master_Quests[31].AddCount(count);
			if(Master_Quests[31].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(31);
			break;
		case 7:
			Master_Quests[32].SetCount(count);
			if(Master_Quests[32].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(32);
			break;
		case 8:
			Master_Quests[33].SetCount(count);
			if(Master_Quests[33].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(33);
			break;
		case 9:
			Master_Quests[34].SetCount(count);
			if(Master_Quests[34].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(34);
			break;
		case 10:
			Master_Quests[35].SetCount(count);
			if(Master_Quests[35].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(35);
			break;
		case 11:
			Master_Quests[36].SetCount(count);
			if(Master_Quests[36].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(36);
			break;
		case 12:
			Master_Quests[37].SetCount(count);
			if(Master_Quests[37].isFull())
				IxtaVan.Syverio_AdsManager.GetInstance().SetAchivement(37);
			break;
		}
	}
}
