/*
 * A stage-select button that, when enabled, plays the button sound and selects its stage on click.
 * SetActive swaps between the stage's sprite and a lock sprite, and Input toggles the collider.
 */
using UnityEngine;

public class NGUIButton : MonoBehaviour {
	public UISprite _Sprite;
	public int _Stage;

	[HideInInspector]
	public bool _isEnable;
	
	private BoxCollider	_Box;

	private void	Awake()
	{
		_Box = GetComponent< BoxCollider >();
	}

	private void	OnClick()
	{
		if (true == _isEnable)
		{
			GUIManager.GetInstance().ButtonSoundPlay();
			StageSelect.GetInstance().Select(_Stage);
		}
	}

	public void	SetActive(bool trigger)
	{
		_isEnable = trigger;
		if (trigger)
		{
			_Sprite.spriteName = "Select_"+_Stage.ToString();
		}
		else
		{
			_Sprite.spriteName = "Select_Lock";
		}
	}

	public void	Input(bool trigger)
	{
		_Box.enabled = trigger;
	}

}
