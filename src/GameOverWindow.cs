/*
 * Holds the game-over window's four buttons behind a cached scene lookup. Other windows lock or
 * unlock all four together while they are open on top of it.
 */
using UnityEngine;

public class GameOverWindow : MonoBehaviour {

	public UIButton HomeButton;
	public UIButton RankingButton;
	public UIButton RetryButton;
	public UIButton AgainButton;

	static GameOverWindow instance;
	
	public static GameOverWindow GetInstance()
	{
		if(!instance)
		{
			instance = FindObjectOfType(typeof(GameOverWindow)) as GameOverWindow;
			if(!instance)
			{
				Debug.LogError("Singleton Error");
			}
		}
		return instance;
	}

	void Awake()
	{
		GetInstance();
		gameObject.SetActive(false);
	}

	public void InputLock()
	{
		HomeButton.enabled = false;
		RankingButton.enabled = false;
		RetryButton.enabled = false;
		AgainButton.enabled = false;
	}

	public void InputUnLock()
	{
		HomeButton.enabled = true;
		RankingButton.enabled = true;
		RetryButton.enabled = true;
		AgainButton.enabled = true;
	}

	public void SetRankingButton(bool Check)
	{
		// Sets isEnabled rather than the enabled flag that InputLock and InputUnLock toggle.
		RankingButton.isEnabled = Check;
	}

}
