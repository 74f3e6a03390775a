/*
 * Offsets the object vertically from the local height it had at Start. stop lowers it to
 * startHeight + desired at speed units per second. endStop raises it back to startHeight at half
 * that rate. Update only does work while Trigger is set, and each phase clears Trigger once it
 * reaches its target.
 */
using UnityEngine;

public class AladinStop : MonoBehaviour {
	
	bool Trigger;
	bool endTrigger;
	
	public float startHeight;
	
	float desired;
	float count;
	
	

	public float speed = 1f;
	// Use this for initialization
	void Start () {
		// The resting height is captured once, and every offset is measured from it.
		startHeight = transform.localPosition.y;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Trigger) {
			if(!endTrigger)
			{
				// count starts at 0 and falls, so desired must be negative for the object to move
				// down.
				count -= (speed * Time.deltaTime);
				transform.localPosition = new Vector3(transform.localPosition.x,startHeight + count,transform.localPosition.z);
				if(count <= desired)
				{
					transform.localPosition = new Vector3(transform.localPosition.x,startHeight + desired,transform.localPosition.z);
			
					Trigger = false;
				}
			}
			else{
				// The rise continues from the current count, so endStop during the descent turns
				// back from wherever the object is. With desired -0.1 and speed 1, going down
				// takes 0.1 s and coming back takes 0.2 s.
				count += (speed * 0.5f) * Time.deltaTime;
				transform.localPosition = new Vector3(transform.localPosition.x,startHeight + count,transform.localPosition.z);
				if(count >= 0)
				{
					transform.localPosition = new Vector3(transform.localPosition.x,startHeight,transform.localPosition.z);
					
					Trigger = false;
				}
			}
		}
	}
	
	public void stop(float desired)
	{
		count = 0;
		this.desired = desired;
		endTrigger = false;
		Trigger = true;
	}
	public void endStop()
	{
		endTrigger = true;
		Trigger = true;
	}
}
