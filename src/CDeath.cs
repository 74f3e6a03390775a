/*
 * Runs a three-phase vertical death motion relative to the local y the object had when run was
 * called. It drops below -2.2, rises above -0.7 at 0.8 rate, then falls below -5 and calls ending.
 * With speed 1 and time 1 the phases last about 2.2 s, 1.9 s and 5.4 s.
 */
using UnityEngine;

public class CDeath : CAtion {

	private Vector3 startPosition;
	
	private float moveCount;
	private float time = 1f;

	public float speed = 1f;

	private bool MoveCheck1 = true;
	private bool MoveCheck2 = false;
	private bool MoveCheck3 = false;

	void Update () 
	{
		if (trigger) {
			if(MoveCheck1)
			{
				// time comes from setting and stretches the motion: time 2 halves every rate.
				moveCount -= Time.deltaTime * speed / time;

				transform.localPosition = new Vector3(transform.localPosition.x,startPosition.y + moveCount,transform.localPosition.z);

				if(moveCount < -2.2f)
				{
					MoveCheck1 = false;
					MoveCheck2 = true;
				}
			}
			// The phases are separate if blocks, so phase two starts in the same frame that phase
			// one ends.
			if(MoveCheck2)
			{
				moveCount += Time.deltaTime * speed * 0.8f / time;
				
				transform.localPosition = new Vector3(transform.localPosition.x,startPosition.y + moveCount,transform.localPosition.z);
				
				if(moveCount > -0.7f)
				{
					MoveCheck2 = false;
					MoveCheck3 = true;
				}
			}
			if(MoveCheck3)
			{
				moveCount -= Time.deltaTime * speed * 0.8f / time;

				transform.localPosition = new Vector3(transform.localPosition.x,startPosition.y + moveCount,transform.localPosition.z);

				// The object stays where it ended, about 5 units down, because no final position
				// is snapped.
				if (moveCount < -5f)
				{
					ending ();
				}
			}
		}
	}
	override public void run () 
	{
		// run restarts every phase flag, so the motion can be replayed after ending.
		if (!trigger) {
			
			startPosition = transform.localPosition;
			moveCount = 0f;
			MoveCheck1 = true;
			MoveCheck2 = false;
			MoveCheck3 = false;

			trigger = true;
		}
	}
	public void setting(float time)
	{
		this.time = time;
	}


}
