/*
 * Shows the tutorial hand on enable until the "FairyTutorial" key exists; any stored value hides
 * it.
 */
using UnityEngine;

public class FairyTutorialHand : MonoBehaviour {
	public GameObject _TutorialHand;

	void OnEnable() {
		_TutorialHand.SetActive(TutorialCheck());
	}

	bool TutorialCheck() {
		string result = Syverio_DataManager.Shard.Load_Data("FairyTutorial");

		if (result == null) {
			return true;
		}

		return false;
	}

	public void TutorialComplete() {
		Syverio_DataManager.Shard.Save_Data("FairyTutorial", true.ToString());
	}
}
