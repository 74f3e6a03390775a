/*
 * Drives the tutorial overlay: the hand sprite, its tap effect and press gauge, and five text
 * labels. SetText swaps which label is showing. When one label is taken off with an animation, the
 * next label appears from that label's off callback.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	public UISprite _Hand;
	public TutorialLabel _Text_1;
	public TutorialLabel _Text_2;
	public TutorialLabel _Text_3;
	public TutorialLabel _Text_4;
	public TutorialLabel _Text_5;
	
	public HandEffect _Effect;
	public HandGage _Gage;

	/// <summary>
	/// Indexes 1, 2, 3 and 5 hide a fixed previous label and show the chosen one once it has gone.
	/// Index 4 only shows label 4. Other values do nothing.
	/// </summary>
	public void SetText(int labelIndex)
	{
		if(labelIndex == 1)
		{
			_Text_5.Off( (() => _Text_1.On() ) );
		}
		else if (labelIndex == 2)
		{
			_Text_3.Off( (() => _Text_2.On() ) );
		}
		else if (labelIndex == 3)
		{
			_Text_1.Off( (() => _Text_3.On() ) );
		}
		else if (labelIndex == 4)
		{
			_Text_4.On();
		}
		else if (labelIndex == 5)
		{
			_Text_4.Off( (() => _Text_5.On() ));
		}
	}

	#region public functions
	public void ShortPress()
	{
		_Hand.spriteName = "Tutorial_Hand_1";
		
		_Effect.Effect_On();
		
		// The pressed-hand sprite stays for 0.1 s, then reverts.
		Invoke("ShortPressCancel", 0.1f);
	}
	
	void ShortPressCancel()
	{
		_Hand.spriteName = "Tutorial_Hand_2";
	}
	
	public void LongPress()
	{
		_Hand.spriteName = "Tutorial_Hand_1";
		
		_Gage.GageStart();
	}
	
	/// <summary>
	/// Returns the hand to its released sprite and starts draining the gauge.
	/// </summary>
	public void LongPressCancel()
	{
		_Hand.spriteName = "Tutorial_Hand_2";
		
		_Gage.GageCancel();
	}
	#endregion
}
