/*
 * A coroutine steps a UISprite through frames named SpriteName plus 1 to SpriteCount, one every
 * AniTime seconds. Play starts it, and Pause stops it and restores the sprite name captured in
 * Start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 혹시 몰라서 남겨둔 클래스
/// 현재는 쓰이지는 않음
/// </summary>
public class SpriteAnimation : MonoBehaviour {
	
	public int SpriteCount;
	public string SpriteName;
	public float AniTime;
	
	private int Index = 1;
	
	private bool IsPlaying;
	private UISprite Target;
	private string TargetName;
	
	// Use this for initialization
	void Start () {
		Target = GetComponent<UISprite>();
		TargetName = Target.spriteName;		
	}
    
	IEnumerator Action()
	{
		while(true)
		{
			Target.spriteName = SpriteName + Index.ToString();
			Index ++;
			
			// Wraps back to frame 1: with SpriteCount 3 the names run 1, 2, 3, 1.
			if(Index > SpriteCount)
				Index = 1;
			
			yield return new WaitForSeconds(AniTime);
		}
	}
	
	public void Play()
	{
		if(!IsPlaying)
		{
			// It is started by name so that StopCoroutine("Action") in Pause can stop it.
			StartCoroutine("Action");
			IsPlaying = true;
		}
	}
	
	public void Pause()
	{
		if(IsPlaying)
		{
			StopCoroutine("Action");
			Target.spriteName = TargetName;
			IsPlaying = false;
		}
	}

	void OnDisable()
	{
		// Disabling the object stops the cycle and puts back the original sprite.
		Pause();
	}
}
