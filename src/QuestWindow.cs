/*
 * A two-tab quest window. SelectTrigger true shows the daily list Quest_1 and highlights tab 1;
 * false shows the master list Quest_2 and highlights tab 2.
 */
using UnityEngine;

public class QuestWindow : MonoBehaviour {

	public UISprite ButtonSprite_1;
	public UILabel ButtonLabel_1;

	public UISprite ButtonSprite_2;
	public UILabel ButtonLabel_2;

	public GameObject Quest_1;
	public GameObject Quest_2;

	public UIScrollView Quest_2_Scroll;


	bool SelectTrigger = true;
	void Awake () 
	{
		SetButton();
		SetView();
	}

	void SetButton()
	{
		if(SelectTrigger)
		{
			ButtonSprite_1.spriteName = "button_4";
			ButtonSprite_2.spriteName = "button_3";
			ButtonLabel_1.color = Color.white;
			ButtonLabel_2.color = Color.black;
		}
		else
		{
			ButtonSprite_1.spriteName = "button_3";
			ButtonSprite_2.spriteName = "button_4";
			ButtonLabel_1.color = Color.black;
			ButtonLabel_2.color = Color.white;
		}
	}

	void SetView()
	{
		if(SelectTrigger)
		{
			Quest_1.SetActive(true);
			Quest_2.SetActive(false);
		}
		else
		{
			Quest_1.SetActive(false);
			Quest_2.SetActive(true);
			// The scroll position resets each time the master list is shown.
			Quest_2_Scroll.ResetPosition();
		}
	}

	public void DayOn()
	{
		// This acts only on a real tab change, so tapping the tab that is already open plays no
		// sound.
		if(!SelectTrigger)
		{
			GUIManager.GetInstance().ButtonSoundPlay();
			SelectTrigger = true;
			SetButton();
			SetView();
		}
	}

	public void MasterOn()
	{
		if(SelectTrigger)
		{
			GUIManager.GetInstance().ButtonSoundPlay();
			SelectTrigger = false;
			SetButton();
			SetView();
		}
	}
}
