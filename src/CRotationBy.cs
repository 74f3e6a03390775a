using UnityEngine;

/// <summary>
/// Turns the object about z from 0 toward endAngle, speeding up as it goes. The rate grows by 5
/// times the acceleration count every second, so it climbs roughly exponentially. At the end it
/// snaps to endAngle and calls ending.
/// </summary>
public class CRotationBy : CAtion {

	
	private float endAngle;
	private float angleCount;
	private float time = 1f;
	private float accelerationCount = 1f;
	
	public float speed = 1f;

	
	void Update () {
		if(trigger)
		{
			// Each frame the count is multiplied by (1 + 5·deltaTime), which is about e^(5t) after
			// t seconds.
			accelerationCount += accelerationCount * 5 * Time.deltaTime;

			angleCount += endAngle * speed * Time.deltaTime/time * accelerationCount;

			
			transform.localEulerAngles = Vector3.forward * angleCount;
			
			
			
			// Unity reports local z in the range 0..360, so endAngle is mapped into that range
			// before the comparison. With endAngle -90 the limit is 270, and the turn ends once z
			// drops below 270.
			if(transform.localEulerAngles.z < getAbsAngle(endAngle))
			{
				transform.localEulerAngles = Vector3.forward * endAngle;
				
				ending();
			}
		}
	}

	
	override public void run()
	{
		if (!trigger) {

			angleCount = 0f;
			accelerationCount = 1f;
			
			trigger = true;
		}
	}
	
	public void setting(float endAngle)
	{
		this.endAngle = endAngle;
		
	}
	public void setting(float endAngle , float time)
	{
		this.endAngle = endAngle;
		this.time = time;
		
	}
	float getAbsAngle(float Angle)
	{
		// Adds 360 until the angle is no longer negative, so -450 becomes 270. Positive angles
		// come back unchanged.
		for (; Angle<0; ) 
		{
			Angle += 360;
		}
		return Angle;
	}
}
