/*
 * Sets Time.timeScale back to 1 on Awake and loads the "Intro" scene when AniEnd is called.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class CIAni : MonoBehaviour {
	void Awake() {
		Time.timeScale = 1;
	}

	public void AniEnd() {
		UnityEngine.SceneManagement.SceneManager.LoadScene("Intro");
	}
}
