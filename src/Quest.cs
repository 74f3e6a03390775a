/*
 * A single quest slot keeps its progress under two data-manager keys. The GameObject's name holds
 * the count as text, and the name plus "Reward" holds "True" or "False" for whether the reward was
 * claimed. AddCount and SetCount write the count, ResetPanel turns it into the gauge fill and
 * button state, and GetReward credits gold or gems and marks the claim. Slots are chained through
 * _NextQuest: once a slot is full and claimed, NextCheck activates the next slot and deactivates
 * this one.
 */
using UnityEngine;



public class Quest : MonoBehaviour {

	[System.Serializable]
	public struct QuestData
	{
		public int _Count;
		public RewardData _RewardData;

		public QuestData(int count, RewardData data)
		{
			this._Count = count;
			this._RewardData = data;
		}

		[System.Serializable]
		public struct RewardData
		{
			public RewardType _Type;
			public int _Value;
		}

		public enum RewardType
		{
			Gold,Gem
		}
	}
	/// <summary>
	/// This holds the target count and reward. The slot is full when the saved count divided by
	/// _Count reaches 1.
	/// </summary>
	public QuestData _EndQuest;
	public Quest _NextQuest;

	UISprite Gage;
	UIButton GetButton;
	UILabel GetButtonLabel;
	Transform GetButtonCheck;

	/// <summary>
	/// Child widgets are looked up only while they are not yet cached, so this can run from Awake
	/// and again from ButtonActive.
	/// </summary>
	void StartSetting()
	{
		if(Gage == null)
			Gage = transform.Find("Gage").GetComponent<UISprite>();
		if(GetButton == null)
			GetButton = GetComponentInChildren<UIButton>(true);
		if(GetButtonLabel == null)
			GetButtonLabel = GetButton.transform.FindChild("Label").GetComponent<UILabel>();
		if(GetButtonCheck == null)
			GetButtonCheck = GetButton.transform.FindChild("Check");
	}

	void Awake()
	{
		StartSetting();

		GetButtonLabel.text = (_EndQuest._RewardData._Type == QuestData.RewardType.Gold ? "G" : "J") + "\n"
								+ "X " + _EndQuest._RewardData._Value.ToString();

		// Awake runs before OnEnable, so a missing claim key is saved as "False" before ResetPanel
		// first reads it. With the key missing, ResetPanel would leave the button disabled with a
		// grey label.
		string reward = Syverio_DataManager.Shard.Load_Data(gameObject.name + "Reward");
		if(reward == null)
		{
			Syverio_DataManager.Shard.Save_Data(gameObject.name + "Reward", System.Boolean.FalseString);
		}
		else
		{
			if(reward == System.Boolean.TrueString)
				NextCheck();
		}
	}

	void OnEnable()
	{
		ResetPanel();
	}

	void NextCheck()
	{
		// The slot hands over only when it is chained, full and already claimed. An unclaimed full
		// slot stays visible so its reward can still be taken.
		if(_NextQuest != null && Gage.fillAmount >= 1.0f)
		{
			string reward = Syverio_DataManager.Shard.Load_Data(gameObject.name + "Reward");

			if(reward != null && System.Boolean.Parse(reward))
			{
				_NextQuest.gameObject.SetActive(true);
				gameObject.SetActive(false);
			}
		}
	}

	public void AddCount(int addCount = 1)
	{
		// Once the slot is full its count is frozen, because both AddCount and SetCount return
		// here.
		if(isFull())
			return;

		string count = Syverio_DataManager.Shard.Load_Data(gameObject.name);

		if(count == null)
			count = "0";

		Syverio_DataManager.Shard.Save_Data(gameObject.name, (System.Int32.Parse(count) + addCount).ToString());
		ResetPanel();
	}
	public void SetCount(int Count)
	{
		if(isFull())
			return;

		Syverio_DataManager.Shard.Save_Data(gameObject.name, Count.ToString());
		ResetPanel();
	}

	void ResetPanel()
	{
		if(Gage == null)
			Gage = transform.Find("Gage").GetComponent<UISprite>();

		string count = Syverio_DataManager.Shard.Load_Data(gameObject.name);
		if(count == null)
			count = "0";

		// Example: a saved count of 3 with _Count 5 gives a fill of 0.6. A count of 7 with _Count
		// 5 also passes the >= 1 full test.
		Gage.fillAmount = (System.Single.Parse(count) / _EndQuest._Count);
		string reward = Syverio_DataManager.Shard.Load_Data(gameObject.name + "Reward");
		// The button is live only while the slot is full and not yet claimed.
		if(Gage.fillAmount >= 1.0f && reward != null && !System.Boolean.Parse(reward))
			ButtonActive(true);
		else
			ButtonActive(false);

		NextCheck();
	}
	
	void ButtonActive(bool active)
	{
		StartSetting();

		if(GetButton == null)
			GetButton = transform.Find("Button").GetComponent<UIButton>();
		GetButton.isEnabled = active;

		if(active)
		{
			GetButton.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(1.0f, 1.0f, 1.0f);
		}
		else
		{
			string reward = Syverio_DataManager.Shard.Load_Data(gameObject.name + "Reward");
			
			// A claimed slot swaps its label for the check mark; an unclaimed slot shows a greyed
			// label.
			if(reward != null && System.Boolean.Parse(reward))
			{
				GetButtonLabel.gameObject.SetActive(false);
				GetButtonCheck.gameObject.SetActive(true);
			}
			else
			{
				GetButton.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(0.3f, 0.3f, 0.3f);
				GetButtonLabel.gameObject.SetActive(true);
				GetButtonCheck.gameObject.SetActive(false);
			}
		}
		
	}

	public void ResetQuest()
	{
		// Only the saved values change here. The gauge shows them on the next ResetPanel, such as
		// when the object is enabled.
		Syverio_DataManager.Shard.Save_Data(gameObject.name, "0");
		Syverio_DataManager.Shard.Save_Data(gameObject.name + "Reward", System.Boolean.FalseString);
	}

	public void GetReward()
	{
		GUIManager.GetInstance().ButtonSoundPlay();

		if(_EndQuest._RewardData._Type == QuestData.RewardType.Gold)
			CoinManager.GetInstance().Add(_EndQuest._RewardData._Value);
		else
			GemManager.GetInstance().Add(_EndQuest._RewardData._Value);

		// The claim is marked and then ResetPanel runs, which disables the button and, for a
		// chained slot, hands over to _NextQuest.
		Syverio_DataManager.Shard.Save_Data(gameObject.name + "Reward", System.Boolean.TrueString);
		
		ResetPanel();
	}

	/// <summary>
	/// This is true only for a full slot whose reward is still unclaimed; a missing claim key
	/// counts as unclaimed.
	/// </summary>
	public bool isReward()
	{
		string count = Syverio_DataManager.Shard.Load_Data(gameObject.name);
		
		if(count == null)
			count = "0";
		
		float gage = System.Single.Parse(count) / _EndQuest._Count;
		
		string reward = Syverio_DataManager.Shard.Load_Data(gameObject.name + "Reward");
		
		if(reward == null)
			reward = System.Boolean.FalseString;
		
		bool isReward = System.Boolean.Parse(reward);
		
		if(gage >= 1.0f && !isReward)
			return true;

		return false;
	}

	public bool isFull()
	{
		string count = Syverio_DataManager.Shard.Load_Data(gameObject.name);
		
		if(count == null)
			count = "0";
		
		float gage = System.Single.Parse(count) / _EndQuest._Count;

		if(gage >= 1.0f)
			return true;

		return false;
	}

	public int GetCount()
	{
		// Component.name is the GameObject's name, so this reads the same count key as the other
		// methods.
		string count = Syverio_DataManager.Shard.Load_Data(name);
		
		if(count == null)
			count = "0";
		
		return System.Int32.Parse(count);
	}
}
