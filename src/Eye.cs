/*
 * Turns the eye toward the object tagged Player, looking for that object each frame until it is
 * found. After time seconds it sets Flicker_Trigger on the Animator of its grandparent.
 */
using UnityEngine;

public class Eye : MonoBehaviour {

	public float time;

	public GameObject target;


	Vector3 distance;
	void Start () {
		Invoke ("flick", time);
	}
	void flick(){
		transform.parent.parent.GetComponent<Animator> ().SetBool ("Flicker_Trigger", true);
	}
	// Update is called once per frame
	void Update () {
		if(target != null){


			distance = transform.position - target.transform.position;
			// Atan only gives angles from -90 to 90, so the sign of x picks a +90 or -90 offset to
			// cover the full circle.
			float angle = Mathf.Atan(distance.y/distance.x) * 180 / 3.1415927f;

			if (distance.x >= 0) {
				transform.eulerAngles = new Vector3(1f,1f,angle - 90);
			}else{
				transform.eulerAngles = new Vector3(1f,1f,angle + 90);
			}
		}else{
			target = GameObject.FindWithTag ("Player");
		}
	}
}
