/*
 * ActionStart shows an inactive fairy at x -4 and a camera-based height and enables its collider.
 * Clicking it outside the ready state disables the collider, opens FairyManager's window and saves
 * the tutorial as complete. End disables the collider and starts the exit animation, and EndEvent
 * hides the object.
 */
using UnityEngine;

public class Fairy : MonoBehaviour {
	public FairyTutorialHand _Hand;

	Animator FairyController;
	BoxCollider2D Trigger;
	float height;

	void Awake() {
		// For example, camera y 0 and orthographicSize 5 give a height of 3.
		height = Camera.main.transform.position.y + Camera.main.orthographicSize * 0.6f;
		FairyController = GetComponent<Animator>();
		Trigger = GetComponent<BoxCollider2D>();
	}

	void OnMouseDown() {
		if(GameManager.GetInstance().PresentState != GameManager.GameState.RedyState) {
			Trigger.enabled = false;
			FairyManager.GetInstance().ShowWindow();
			_Hand.TutorialComplete();
		}
	}

	public void ActionStart() {
		if(!gameObject.activeSelf) {
			gameObject.SetActive(true);
			transform.position = new Vector3(-4, height, -7);
			Trigger.enabled = true;
		}
	}

	public void End() {
		Trigger.enabled = false;
		FairyController.SetTrigger("EndTrigger");
	}

	void EndEvent() {
		gameObject.SetActive(false);
	}
}
