/*
 * Makes one jump: the object rises hight above the local y it had at run, then comes back at the
 * same rate. At the end it snaps to its start y and calls ending. startPosition is public and
 * shows the takeoff point.
 */
using UnityEngine;

public class CJump : CAtion {
	public Vector3 startPosition;
	
	float hight;
	float moveCount;
	bool upCheck;
	
	float time = 1f;
	
	public float speed = 1f;
	
	
	void Update () 
	{
		if(trigger)
		{
			if(!upCheck)
			{
				// The rate is hight*speed/time per second, so a jump lasts the same time whatever
				// its height. With hight 3 and time 0.5 the rise and the fall each take about 0.5
				// s.
				moveCount += hight * Time.deltaTime * speed / time;
				
				transform.localPosition = new Vector3(transform.localPosition.x,startPosition.y + moveCount,transform.localPosition.z);
				
				// The peak is not clamped, so the top can pass hight by one frame's step.
				if(moveCount > hight)
				{
					upCheck = true;
				}
			}
			else
			{
				moveCount -= hight * Time.deltaTime * speed / time;
				
				transform.localPosition = new Vector3(transform.localPosition.x,startPosition.y + moveCount,transform.localPosition.z);
				
				if (moveCount < 0)
				{
					transform.localPosition = new Vector3(transform.localPosition.x,startPosition.y,transform.localPosition.z);
					ending();
				}
				
			}
		}
	}
	override public void run()
	{
		if (!trigger) {
			
			// Only y is driven, so x and z stay free for other actions such as CMoveTo.
			startPosition = transform.localPosition;
			moveCount = 0f;
			upCheck = false;
			
			trigger = true;
		}
	}
	public void setting(float hight)
	{
		this.hight = hight;
		
	}
	public void setting(float hight , float time)
	{
		this.hight = hight;
		this.time = time;
		
	}
}
