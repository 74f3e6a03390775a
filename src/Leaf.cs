using UnityEngine;

/// <summary>
/// A leaf shaken off a block when the stick lands: it falls, then goes back to the ObjectPool.
/// </summary>
public class Leaf : MonoBehaviour {
	public float _FallTime = 1.0f;

	public void SetAni() {
		GetComponent<Animator>().SetTrigger("Fall_Trigger");
		Invoke("End", _FallTime);
	}

	void End() {
		ObjectPool.GetInstance().Return(gameObject);
	}
}
