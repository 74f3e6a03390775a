/*
 * Slides a language picker in over the option window and back out, and highlights the current
 * language. On() locks the option window's input and slides in from 2000 units to the right. Off()
 * slides it a further 2000 units left, and when that move ends OffEnd restores the option window
 * and hides this one.
 */
using UnityEngine;

public class LanguageWindow : MonoBehaviour {

	public option OptionWindow;
	public UISprite[] LanguageImages;

	private CMoveBy Move;
	private Vector3 StartPosition;

	void Awake()
	{
		Move = this.GetComponent<CMoveBy>();
		StartPosition = this.transform.localPosition;
	}
	

	public void On()
	{
		// Starts only while the mover's trigger flag is false, so a press during a slide is
		// ignored.
		if(Move == null || Move.trigger == false)
		{
			GUIManager.GetInstance().ButtonSoundPlay();
			gameObject.SetActive(true);
			this.transform.localPosition = StartPosition + Vector3.right*2000;
			OptionWindow.InputOff();
			ButtonReset();
			Move.setting(Vector3.left*2000,0.2f);
			Move.clear();
			Move.run();
		}
	}

	public void Off()
	{
		if(Move.trigger == false)
		{
			GUIManager.GetInstance().ButtonSoundPlay();
			Move.setting(Vector3.left*2000,0.2f);
			Move.addAtion(OffEnd);
			Move.run();
		}
	}

	private void OffEnd()
	{
		OptionWindow.InputOn();
		gameObject.SetActive(false);
	}

	public void PushLanguageButton(GameObject Target)
	{
		// The pressed button's object name is used as the language key. ButtonReset compares image
		// names with GetLanguage().ToString(), so both sets of names must be the language names.
		LanguageManager.GetInstance().SetLanguage(Target.name);
		ButtonReset();
		InputOff();
		GUIManager.GetInstance().ButtonSoundPlay();
		GUIManager.GetInstance().pushOptionHome();
	}

	public void ButtonReset()
	{
		string language = LanguageManager.GetInstance().GetLanguage().ToString();
		for(int i =0 ; i < LanguageImages.Length ; i++)
		{
			
			if(LanguageImages[i].name == language)
			{
				LanguageImages[i].spriteName = "button_3";
				LanguageImages[i].transform.parent.GetComponent<UIButton>().enabled = false;
			}
			else
			{
				LanguageImages[i].spriteName = "button_1";
				LanguageImages[i].transform.parent.GetComponent<UIButton>().enabled = true;
			}
		}
	}

	private void InputOff()
	{
		for(int i =0 ; i < LanguageImages.Length ; i++)
		{
			
			LanguageImages[i].transform.parent.GetComponent<UIButton>().enabled = false;
		}
	}


}
