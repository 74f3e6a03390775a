/*
 * Moves the object along local x only, at speed units per second, starting from where it was at
 * run. Once it passes start.x + endPosition.x it clamps to that point and calls ending. y and z
 * are read back each frame, so other actions such as CJump can change them at the same time.
 */
using UnityEngine;

public class CMoveTo : CAtion {
	
	private Vector3 startPosition;	
	private Vector3 endPosition;
	public float moveCount;
	public float speed = 1f;	
	void Update () {
		
		if(trigger)
		{			
			moveCount += speed*Time.deltaTime;			
			transform.localPosition = new Vector3(startPosition.x + moveCount,transform.localPosition.y,transform.localPosition.z);						
			// The check only works in the +x direction. A negative endPosition.x is already passed
			// on the first frame.
			if(transform.localPosition.x > startPosition.x + endPosition.x)
			{			
				transform.localPosition = new Vector3(startPosition.x + endPosition.x,transform.localPosition.y,transform.localPosition.z);			
				ending();
			}
		}
	}
	override public void run()
	{
		if (!trigger) {
			
			startPosition = transform.localPosition;
			moveCount = 0f;
					
			trigger = true;
		}
	}
	public void setting(Vector3 endPosition)
	{
		this.endPosition = endPosition;		
	}
}
