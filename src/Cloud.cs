/*
 * Scrolls a cloud to the left at Speed. Once it is fully past the left edge of the main camera's
 * orthographic view, it wraps around. If a clone is set, the cloud lines up just right of the
 * clone; otherwise it moves to resetPosition, corrected for the parent's x.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {

	bool trigger = false;
	SpriteRenderer rend;
	public float Speed = 1f;
	Vector3 startPosition;
	public Vector3 resetPosition;
	public Vector3 pResetPosition;
	public GameObject clone;
	
	float moveCount;

	void Start () 
	{
		rend = GetComponent<SpriteRenderer> ();


		// moveCount is measured from this point, which endCheck moves on every wrap.
		startPosition = transform.localPosition;


		pResetPosition = resetPosition;


		moveCount = 0f;
		trigger = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (trigger) {
			moveCount += Time.deltaTime * Speed;
			
			transform.localPosition = startPosition + Vector3.left * moveCount;
			

			// Subtracting the parent's local x keeps the reset point in the same place on screen
			// while the parent itself scrolls.
			pResetPosition = resetPosition - Vector3.right * transform.parent.transform.localPosition.x;
			
			endCheck ();
		}
	}
	public void endCheck()
	{

		float height = (2.0f * Camera.main.orthographicSize);
		float width = height * Camera.main.aspect;

		// The view width is 2·size·aspect. With size 5, aspect 1.6 and a 400-pixel sprite, the
		// cloud wraps once its world x drops below -(16 + 4)/2 = -10.
		if (transform.position.x < (width + rend.sprite.textureRect.width / 100) / -2) {

			if (clone == null) {
				transform.localPosition = pResetPosition;
				startPosition = pResetPosition;
			} else {
				// Placing the cloud one sprite width right of its clone makes two clouds form a
				// seamless strip.
				transform.localPosition = clone.transform.localPosition + Vector3.right * (rend.sprite.textureRect.width / 100);
				startPosition = transform.localPosition;
			}

			moveCount = 0f;
		}
	}
}
