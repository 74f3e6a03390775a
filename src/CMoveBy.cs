/*
 * Moves the object by the offset endPosition, measured from where it was when run was called. All
 * three axes move linearly over time/speed seconds. At the end the object snaps to start + offset
 * and ending is called.
 */
using UnityEngine;

public class CMoveBy : CAtion {

	private Vector3 startPosition;
	private Vector3 endPosition;
	
	private float moveXCount;
	private float moveYCount;
	private float moveZCount;

	private float beforeX;
	private float beforeY;
	private float beforeZ;

	private float minimumUnitX;
	private float minimumUnitY;
	private float minimumUnitZ;
	
	private float time = 1f;
	
	public float speed = 1f;
	
	void Update () {
		if(trigger)
		{
			beforeX = moveXCount;
			beforeY = moveYCount;
			beforeZ = moveZCount;


			moveXCount += endPosition.x * speed * Time.deltaTime / time;
			moveYCount += endPosition.y * speed * Time.deltaTime / time;
			moveZCount += endPosition.z * speed * Time.deltaTime / time;


			transform.localPosition = startPosition + Vector3.right * moveXCount + Vector3.up * moveYCount + Vector3.forward * moveZCount;

			// This is the distance moved on each axis during this frame.
			minimumUnitX = Mathf.Max(beforeX,moveXCount) - Mathf.Min (beforeX,moveXCount);
			minimumUnitY = Mathf.Max(beforeY,moveYCount) - Mathf.Min (beforeY,moveYCount);
			minimumUnitZ = Mathf.Max(beforeZ,moveZCount) - Mathf.Min (beforeZ,moveZCount);

			// The move ends once any axis is closer to its target than one frame's step. An axis
			// with zero offset has both a step and a gap of 0, and 0 < 0 is false, so it never
			// ends the move early. For an offset of (2,0,0) and time 1 at 60 fps, the step is
			// about 0.033.
			if(Mathf.Abs(endPosition.x - moveXCount) < minimumUnitX || Mathf.Abs(endPosition.y - moveYCount) < minimumUnitY || Mathf.Abs(endPosition.z - moveZCount) < minimumUnitZ)
			{
				
				transform.localPosition = startPosition + endPosition;
				
				ending();
			}
		}
	}
	override public void run()
	{
		if (!trigger) {
			
			startPosition = transform.localPosition;
			moveXCount = 0f;
			moveYCount = 0f;
			moveZCount = 0f;
					
			trigger = true;
		}
	}
	public void setting(Vector3 endPosition)
	{
		this.endPosition = endPosition;
		
	}
	public void setting(Vector3 endPosition, float time)
	{
		// The two-argument setting also clears trigger, which cancels a running move. The next run
		// starts again from the current position.
		trigger = false;
		this.endPosition = endPosition;
		this.time = time;
		
	}
}
