/*
 * Decides whether a review prompt is due, and shows or hides the prompt. While no review window
 * has been shown yet, ReviewCheck sets isReview when a score goal or the stage goal is first met.
 * It saves a key for each goal so that goal fires only once. ReviewWindowOn saves Review_Check,
 * which stops all further checks.
 */
using UnityEngine;

public class Review : MonoBehaviour {

	public bool isReview = false;

	static Review instance;
	
	public static Review GetInstance()
	{
		if(!instance)
		{
			instance = FindObjectOfType(typeof(Review)) as Review;
			if(!instance)
			{
				Debug.LogError("Singleton Error");
			}
		}
		return instance;
	}
	public GameObject _ReviewWindow;
	public Quest _Checker;

	public void ReviewWindowOn()
	{
		isReview = false;
		Syverio_DataManager.Shard.Save_Data("Review_Check",true.ToString());
		GameOverWindow.GetInstance().InputLock();
		_ReviewWindow.transform.localPosition = Vector3.zero;
		_ReviewWindow.SetActive(true);
	}
	public void ReviewWindowOff()
	{
		GUIManager.GetInstance().ButtonSoundPlay();

		CMoveBy move = _ReviewWindow.GetComponent<CMoveBy>();
		// Slides the window 2000 units left over 0.2 s. ReviewWindowExit then unlocks the
		// game-over buttons and hides the window.
		move.setting(new Vector3(-2000.0f,0.0f,0.0f), 0.2f);
		move.addAtion(ReviewWindowExit);
		move.run();
	}

	public void ReviewGo()
	{
		option.GetInstance().LinkOpen();
		ReviewWindowOff();
	}

	private void ReviewWindowExit()
	{
		GameOverWindow.GetInstance().InputUnLock();
		_ReviewWindow.SetActive(false);
	}

	private void ScoreCheck(int goal)
	{
		string check = Syverio_DataManager.Shard.Load_Data("Review_Score_Check_"+goal);
		// Only the key's presence is tested, and the count must strictly exceed the goal, so a
		// count of exactly 1000 does not fire.
		if(check == null && _Checker.GetCount() > goal ) 
		{
			isReview = true;
			Syverio_DataManager.Shard.Save_Data("Review_Score_Check_"+goal,true.ToString());
		}
	}
	private void Stage4Check()
	{
		string check = Syverio_DataManager.Shard.Load_Data("Review_Stage4");
		if(check == null) 
		{
			isReview = true;
			Syverio_DataManager.Shard.Save_Data("Review_Stage4",true.ToString());
		}
	}

	public void ReviewCheck()
	{
		string check = Syverio_DataManager.Shard.Load_Data("Review_Check");
		if(check == null)
		{
			ScoreCheck(1000);
			ScoreCheck(2000);
			

			if(GameManager.GetInstance().StageIndex >= 3)
			{
				Stage4Check();	
			}
		}
		else
			isReview = false;
	}
}
