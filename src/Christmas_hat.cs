/*
 * Once at Start, places the object at one of two fixed local x positions, depending on whether the
 * current language is Korean.
 */
using UnityEngine;

public class Christmas_hat : MonoBehaviour {

	void Start () {
		if(LanguageManager.GetInstance ().GetLanguage() == SystemLanguage.Korean)
			transform.localPosition = new Vector3(-660, -22, 0);
		else
			transform.localPosition = new Vector3(-212, -22, 0);
	}
}
