using UnityEngine;

/// <summary>
/// A fish that jumps at the hero (tag "enemy"). Tina's skill shoots it, Tolphine's stops it: either way it is out of action.
/// </summary>
public class Fish : MonoBehaviour {
	public Animator _Ani;

	public void Fire() {
		_Ani.SetTrigger("Fire_Trigger");
		this.tag = "Untagged";
	}

	public void Stop() {
		_Ani.SetTrigger("Stop_Trigger");
		this.tag = "Untagged";
	}
}
