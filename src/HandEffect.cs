/*
 * Plays a three-frame tap effect for the tutorial hand. Effect_On shows the sprite, and Invoke
 * chains Effect_1, Effect_2 and Effect_3 at equal delays. The last step hides the sprite again and
 * resets it to its first frame for the next tap.
 */
using UnityEngine;

public class HandEffect : MonoBehaviour
{

	public float _Time;
	
	UISprite _Effect;
	
	void Awake()
	{
		_Effect = GetComponent<UISprite>();
		_Effect.gameObject.SetActive(false);
	}
	
	public void Effect_On()
	{
		_Effect.gameObject.SetActive(true);
		// Each step waits _Time multiplied by Time.timeScale seconds before the next frame.
		Invoke("Effect_1", _Time * Time.timeScale);
	}
	
	void Effect_1()
	{
		_Effect.spriteName = "Tutorial_Hand_Effect_2";
		Invoke("Effect_2", _Time * Time.timeScale);
	}
	
	void Effect_2()
	{
		_Effect.spriteName = "Tutorial_Hand_Effect_3";
		Invoke("Effect_3", _Time * Time.timeScale);
	}
	
	void Effect_3()
	{
		_Effect.gameObject.SetActive(false);
		_Effect.spriteName = "Tutorial_Hand_Effect_1";
	}
}
