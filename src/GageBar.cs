/*
 * Animates a UISprite's fill amount from its current value to a target passed to setGage, stepping
 * a little each frame in Update and snapping exactly onto the target at the end.
 */
using UnityEngine;

public class GageBar : MonoBehaviour {

	UISprite gage;

	bool Trigger = false;
	float start = 0.0f;
	float desired = 0.0f;
	float count = 0.0f;

	public float speed = 1.0f; 

	void Start () {
		gage = this.GetComponent<UISprite>();
	}
	
	void Update () {
		if(Trigger)
		{
			if(desired > 0.0f)
			{
				count += speed * Time.deltaTime;
				gage.fillAmount = start+count;

				if(count >= desired)
				{
					gage.fillAmount = start+desired;
					Trigger = false;
				}
			}

			else if(desired < 0.0f)
			{
				count -= speed * 3.0f * Time.deltaTime;
				gage.fillAmount = start+count;
			
				if(count <= desired)
				{
					gage.fillAmount = start+desired;
					Trigger = false;
				}
			}
			
			
			else 
			{
				Trigger = false;
			}
			
		}

	}

	/// <summary>
	/// Example: with fill at 0.2, setGage(0.7) gives desired 0.5, so at speed 1 the bar fills for
	/// about 0.5 s. Lowering the bar runs three times as fast.
	/// </summary>
	public void setGage(float gage)
	{
		count = 0.0f;
		start = this.gage.fillAmount;
		desired = gage - start;
		Trigger = true;
	}


}
