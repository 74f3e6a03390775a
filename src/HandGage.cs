/*
 * Draws the tutorial's long-press gauge. GageStart shows the base and fills the gauge up to 70%.
 * GageCancel drains it four times faster and hides the base once it is empty. Update eases the
 * fill from a shared _Timer between 0 and 1.
 */
using UnityEngine;

public class HandGage : MonoBehaviour
{
	public GameObject _Base;
	public UISprite _Gage;
	public float _GageAniSpeed;
	
	float _Timer;
	
	const float _MaxCount = 0.7f;
	
	bool _UpdateTrigger;
	
	bool Start_Cancel_Trigger;

	#region MonoBehaviour functions
	/// <summary>
	/// Fill is Lerp(0, 0.7, _Timer). With _GageAniSpeed = 2, filling takes about 2 s and draining
	/// about 0.5 s. Lerp clamps t, so overshoot past 0 or 1 never leaves that range.
	/// </summary>
	void Update()
	{
		if (_UpdateTrigger)
		{
			_Gage.fillAmount = Mathf.Lerp(0, _MaxCount, _Timer);
			
			if (Start_Cancel_Trigger)
			{
				if (_Timer < 1)
				{
					_Timer += Time.deltaTime / _GageAniSpeed;
				}
				else
				{
					// Stops updating and pins _Timer at 1, so a later cancel drains from a full
					// gauge.
					_UpdateTrigger = false;
					_Timer = 1;
				}
			}
			else
			{
				if (_Timer > 0)
				{
					_Timer -= Time.deltaTime / _GageAniSpeed * 4;
				}
				else
				{
					_UpdateTrigger = false;
					_Timer = 0;
					_Base.SetActive(false);
				}
			}
		}
	}
	#endregion

	#region public functions
	public void GageStart()
	{
		Start_Cancel_Trigger = true;
		_UpdateTrigger = true;
		_Base.SetActive(true);
	}
	
	public void GageCancel()
	{
		Start_Cancel_Trigger = false;
		_UpdateTrigger = true;
	}
	#endregion
}
