using UnityEngine;

/// <summary>
/// The skill effect shown when a hero's skill starts: the hero's skin of the effect animation, gone after _LifeTime.
/// </summary>
public class Skill_E : MonoBehaviour {
	public float _LifeTime = 1.0f;

	public void On(string name) {
		SkeletonAnimation ani = GetComponent<SkeletonAnimation>();
		ani.initialSkinName = name;
		ani.Reset();
		ani.AnimationName = "animation";
		Destroy(gameObject, _LifeTime);
	}
}
