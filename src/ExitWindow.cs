using UnityEngine;

/// <summary>
/// Asks whether to leave the game, over the ready screen; its confirm button quits.
/// </summary>
public class ExitWindow : MonoBehaviour {
	public void ExitWindowOn() {
		GUIManager.GetInstance().RedyUI.SetActive(false);
		gameObject.SetActive(true);
	}

	public void ExitWindowOff() {
		gameObject.SetActive(false);
		GUIManager.GetInstance().RedyUI.SetActive(true);
	}

	public void ExitOK() {
		Application.Quit();
	}
}
