/*
 * Opens and closes the quest window from a menu button. When the button is enabled, its effect
 * child is shown only if some quest has a full, unclaimed reward. Opening hides the button's
 * grandparent, blurs the screen and slides two panels in. Closing slides them out and restores the
 * grandparent when the Present panel's move ends.
 */
using UnityEngine;
using IxtaVan;

public class QuestButton : MonoBehaviour 
{
	SkeletonAnimation SpineAni;
	public GameObject QuestWindow;

	void Awake()
	{
		SpineAni = transform.FindChild("SpineEffect").GetComponent<SkeletonAnimation>();
	}

	void OnEnable()
	{
		SpineAni.gameObject.SetActive(QuestManager.GetInstance().isReward());
	}

	public void OnQuestWindow()
	{
		GUIManager.GetInstance().ButtonSoundPlay();

		// This counts the full slots among the daily quests and stores that number on Quests[4],
		// which is itself one of those counted. SetCount leaves Quests[4] unchanged once it is
		// full.
		int count = 0;
		for(int i=0;i<QuestManager.GetInstance().Quests.Length;i++)
		{
			if(QuestManager.GetInstance().Quests[i].isFull())
				count++;
		}

		QuestManager.GetInstance().Quests[4].SetCount(count);

		GUIManager.GetInstance().BlurOn();

		QuestWindow.SetActive(true);
		transform.parent.parent.gameObject.SetActive(false);

		GameObject Present = QuestWindow.transform.FindChild("Present").gameObject;
		// Present starts at x 2000 and moves -2000 to x 0. Coin_Gem starts at (-490, 2400, 0) and
		// moves down 900 to (-490, 1500, 0).
		Present.transform.localPosition = Vector3.right * 2000;
		CMoveBy P_MoveAnimation = Present.GetComponent<CMoveBy>();
		P_MoveAnimation.setting(new Vector3(-2000, 0, 0), 0.2f);
		P_MoveAnimation.clear();
		P_MoveAnimation.run();

		GameObject Coin_Gem = QuestWindow.transform.FindChild("Coin_Gem").gameObject;
		Coin_Gem.transform.localPosition = new Vector3(-490, 1500, 0) + Vector3.up * 900;
		CMoveBy CG_MoveAnimation = Coin_Gem.GetComponent<CMoveBy>();
		CG_MoveAnimation.setting(Vector3.down * 900, 0.2f);
		CG_MoveAnimation.clear();
		CG_MoveAnimation.run();

		// A flag on another singleton picks which of two banner calls runs, and OffQuestWindow
		// makes the same choice when closing.
		if(OneStoreCheck.GetInstance()._OneStoreCheck)
		{
			Syverio_AdsManager.GetInstance().BannerCreate();
		}
		else
		{
			Syverio_AdsManager.GetInstance().FaceBookBannerCreate();
		}
	}

	public void OffQuestWindow()
	{
		GUIManager.GetInstance().ButtonSoundPlay();

		GameObject Present = QuestWindow.transform.FindChild("Present").gameObject;
		CMoveBy P_MoveAnimation = Present.GetComponent<CMoveBy>();
		P_MoveAnimation.setting(new Vector3(-2000, 0, 0), 0.2f);
		P_MoveAnimation.addAtion (new CAtion.ation (OffQuestAction));
		P_MoveAnimation.run();
		
		GameObject Coin_Gem = QuestWindow.transform.FindChild("Coin_Gem").gameObject;
		CMoveBy CG_MoveAnimation = Coin_Gem.GetComponent<CMoveBy>();
		// This move takes 0.19 seconds, less than Present's 0.2, so it has finished by the time
		// OffQuestAction runs.
		CG_MoveAnimation.setting(Vector3.up * 900, 0.19f);
		CG_MoveAnimation.clear();
		CG_MoveAnimation.run();

		if(OneStoreCheck.GetInstance()._OneStoreCheck)
		{
			Syverio_AdsManager.GetInstance().BannerShow(false);
		}
		else
		{
			Syverio_AdsManager.GetInstance().FaceBookBannerExit();
		}
	}

	void OffQuestAction()
	{
		GUIManager.GetInstance().BlurOff();
		QuestWindow.SetActive(false);
		
		Debug.Log (transform.parent.name);
		transform.parent.parent.gameObject.SetActive(true);
	}
}
