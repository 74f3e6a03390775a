using UnityEngine;

/// <summary>
/// Asks whether to leave the game; its confirm button quits.
/// </summary>
public class ExitWindow : MonoBehaviour {
	public void ExitWindowOn() {
		gameObject.SetActive(true);
	}

	public void ExitWindowOff() {
		gameObject.SetActive(false);
	}

	public void ExitOK() {
		Application.Quit();
	}
}
