using UnityEngine;

/// <summary>
/// A flying enemy (tag "enemy_fly"): once set on a hero it flies at him until it reaches him. In the tutorial it cannot kill.
/// </summary>
public class enemy_fly : MonoBehaviour {
	public float _Speed = 2.0f;
	public bool TutorialMod;

	PlayCharacter _Target;

	public void fly_setting(PlayCharacter target) {
		_Target = target;
	}

	void Update() {
		if(TutorialMod && tag == "enemy_fly")
			tag = "Untagged";
		if(_Target == null)
			return;
		transform.position = Vector3.MoveTowards(transform.position, new Vector3(_Target.transform.position.x, _Target.transform.position.y, transform.position.z), _Speed * Time.deltaTime);
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if(_Target != null && coll.gameObject == _Target.gameObject)
			fly_end();
	}

	public void fly_end() {
		_Target = null;
		Transform root = transform;
		while(root.parent != null && root.parent.GetComponent<GroundBlock>() == null)
			root = root.parent;
		Destroy(root.gameObject);
	}
}
