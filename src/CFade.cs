/*
 * Fades a SpriteRenderer's alpha in or out and keeps its RGB. setting picks the direction and
 * reads the current alpha as the starting point. run starts the fade, and Update changes alpha by
 * speed/time per second. The alpha is clamped to exactly 1 or 0 before ending is called.
 */
using UnityEngine;

public class CFade : CAtion {
	public enum fade{In , Out };
	
	float fadeCount;
	
	float time = 1f;
	
	private fade mod;
	
	public float speed = 1f;
	
	void Update () {
		if(trigger)
		{
			if(mod == fade.In)
			{
				// Starting from alpha 0 with time 0.5 and speed 1, alpha reaches 1 after 0.5 s.
				fadeCount += speed*Time.deltaTime * 1 / time;
				
				GetComponent<SpriteRenderer>().color 
					= new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, fadeCount);
				
				if(fadeCount >= 1)
				{
					GetComponent<SpriteRenderer>().color
						= new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, 1);

					// The fade is finished here and ending runs the chained callback.
					trigger = false;
					ending();
				}
			}
			else
			{
				fadeCount -= speed * Time.deltaTime * 1 / time;

				GetComponent<SpriteRenderer>().color 
					= new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, fadeCount);
				
				if(fadeCount <= 0)
				{
					GetComponent<SpriteRenderer>().color
						= new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, 0);
					
					trigger = false;
					ending();
				}
			}
		}
	}
	public override void run () 
	{
		// run does not reload fadeCount, so setting must come first. Otherwise the fade goes on
		// from the value the last fade left.
		if (!trigger) {
			trigger = true;
		}
	}
	public void setting(fade mod)
	{
		// Reading the current alpha lets a half-done fade continue from where it is. Fading in a
		// sprite that is already opaque finishes on the first frame.
		fadeCount = GetComponent<SpriteRenderer> ().color.a;
		
		this.mod = mod;
	}
	public void setting(fade mod, float time)
	{
		fadeCount = GetComponent<SpriteRenderer> ().color.a;
		
		this.mod = mod;
		this.time = time;
	}
}
