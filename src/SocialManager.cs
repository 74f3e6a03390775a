/*
 * Wraps the engine's Social calls behind one scene instance that GetInstance finds. LogIn starts
 * sign-in and passes success to its callback. isLogIn reads the signed-in state. SetProgress
 * reports an achievement's progress by id.
 */
using System;
using UnityEngine;

/// <summary>
/// Sign-in and achievements over the engine's Social API. AchievementIDs holds one id for each master quest.
/// </summary>
public class SocialManager : MonoBehaviour {
	private static SocialManager instance;

	public string[] AchievementIDs;

	public static SocialManager GetInstance(){
		if(!instance)
		{
			instance = FindObjectOfType (typeof (SocialManager)) as SocialManager;
			if (!instance)
				Debug.LogError ("Singleton Error");
		}
		return instance;
	}

	void Awake() {
		// Fills 38 ids numbered 1 to 38, one for each master quest.
		AchievementIDs = new string[38];
		for(int i = 0; i < AchievementIDs.Length; i++)
			AchievementIDs[i] = "ACHIEVEMENT_ID_PLACEHOLDER_" + (i + 1);
	}

	public void LogIn(Action<bool> result) {
		Social.localUser.Authenticate(result);
	}

	public bool isLogIn() {
		return Social.localUser.authenticated;
	}

	public void ShowAchievements() {
		Social.ShowAchievementsUI();
	}

	public void SetProgress(string id, double progress, Action<bool> result) {
		Social.ReportProgress(id, progress, result);
	}
}
