/*
 * Plays a Spine buff animation whose skin is chosen by buff index 0 to 2. When the Spine "end"
 * event fires, it sets an Animator trigger named after the buff. End turns on the matching Buff in
 * FairyManager, using that manager's HalfCheck, and then hides the object. OnDisable restores a
 * fixed position and scale for the next showing.
 */
using UnityEngine;

public class BuffEffect : MonoBehaviour {
	SkeletonAnimation SpineAni;
	Animator UnityAni;
	string BuffName;

	void Setting() {
		SpineAni = GetComponent<SkeletonAnimation>();
		UnityAni = GetComponent<Animator>();
	}

	public void StartEffect(int buffindex) {
		gameObject.SetActive(true);

		// Components are fetched on the first StartEffect call, while SpineAni is still null.
		if(SpineAni == null)
			Setting();

		if(buffindex == 0) {
			BuffName = "BuffOn_1";
			SpineAni.initialSkinName = "gold";
		} else if(buffindex == 1) {
			BuffName = "BuffOn_2";
			SpineAni.initialSkinName = "gauge";
		} else if(buffindex == 2) {
			BuffName = "BuffOn_3";
			SpineAni.initialSkinName = "angel_shield";
		}

		SpineAni.Reset();

		// BuffName is read when the event fires, so the trigger matches the latest StartEffect
		// call.
		SpineAni.state.Event += (Spine.AnimationState state, int trackIndex, Spine.Event e) => {
			if("end" == e.Data.name)
				UnityAni.SetTrigger(BuffName);
		};
	}

	void End() {
		if(BuffName == "BuffOn_1")
			FairyManager.GetInstance()._Buffs[0].BuffOn(FairyManager.GetInstance().HalfCheck);
		else if(BuffName == "BuffOn_2")
			FairyManager.GetInstance()._Buffs[1].BuffOn(FairyManager.GetInstance().HalfCheck);
		else if(BuffName == "BuffOn_3")
			FairyManager.GetInstance()._Buffs[2].BuffOn(FairyManager.GetInstance().HalfCheck);

		gameObject.SetActive(false);
	}

	void OnDisable() {
		// Resets to local position (0, 360, 0) and scale (320, 320, 0).
		transform.localPosition = Vector3.up * 360;
		transform.localScale = Vector3.right * 320 + Vector3.up * 320;
	}
}
