/*
 * Counts perfect hits, the current combo and the best combo. Each AddCount pays 1 to 3 coins,
 * replays the combo animation, triggers the lucky effect and restarts a 1.3 second timer that
 * hides the combo display.
 */
using UnityEngine;
using Spine;

public class ComboManager : MonoBehaviour {
	private static ComboManager instance;

	public SkeletonAnimation _ComboAni;
	public UILabel _ComboLabel;

	public int _PerfectCount;
	public int _ComboCount;
	public int _MaxCombo;
	public int _SkillCount;

	public static ComboManager GetInstance(){
		if(!instance)
		{
			instance = FindObjectOfType (typeof (ComboManager)) as ComboManager;
			if (!instance) {
				Debug.LogError ("Singleton Error");          
				return null;
			}
		}
		return instance;
	}

	public void AddCount() {
		_PerfectCount++;
		_ComboCount++;

		// The payout is the combo clamped to 1..3: combo 1 pays 1, combo 2 pays 2, and combo 5
		// pays 3.
		CoinManager.GetInstance().Add(Mathf.Clamp(_ComboCount, 1, 3));

		if(_ComboCount > _MaxCombo)
			_MaxCombo = _ComboCount;
		_ComboLabel.text = _ComboCount.ToString();

		ComboSpineAniPlay();

		LuckyManager.GetInstance().LuckyEffect();

		// Cancelling first means only the latest hit schedules the hide, so the display stays up
		// while hits keep arriving within 1.3 s.
		CancelInvoke("EndCombo");
		Invoke("EndCombo", 1.3f);
	}

	void EndCombo() {
		_ComboAni.gameObject.SetActive(false);
		_ComboLabel.gameObject.SetActive(false);
	}

	public void AddSkillCount() {
		_SkillCount ++;
	}

	public void ResetCount() {
		_PerfectCount = 0;
		_ComboCount = 0;
		_SkillCount = 0;
		_MaxCombo = 0;
	}

	public void ResetCombo() {
		_ComboCount = 0;
	}

	void ComboSpineAniPlay() {
		_ComboAni.gameObject.SetActive(true);
		_ComboAni.AnimationName = "perfectainfont_ani";
		_ComboAni.Reset ();

		// The combo number is shown only once the Spine "end" event fires.
		_ComboAni.state.Event += (Spine.AnimationState state, int trackIndex, Spine.Event e) => {
			if("end" == e.Data.name)
				_ComboLabel.gameObject.SetActive(true);
		};
	}

}
