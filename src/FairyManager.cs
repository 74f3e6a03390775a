/*
 * Buff fills a gauge over a set time for one active buff and turns itself off when the gauge is
 * full. FairyManager spawns the fairy when the score passes the next BuffScore threshold, picks a
 * random reward (an inactive buff or gems), and runs the offer window. That window slides in and
 * freezes time. Reward (after a video ad) or HalfReward closes it and either starts BuffEffect or
 * grants gems; HalfReward gives the shorter buff or 1 gem instead of 10.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using IxtaVan;

public class Buff : MonoBehaviour {
	public UISprite _Gage;

	public float _Time = 60;
	public float _HalfTime = 30;

	/// <summary>
	/// Chooses _HalfTime instead of _Time as the gauge duration.
	/// </summary>
	bool HalfCheck;
	Coroutine _Timer;

	bool _StopTrigger;

	public void BuffOn(bool half) {
		HalfCheck = half;

		_Gage.fillAmount = 0;
		gameObject.SetActive(true);

		// StopCoroutine later uses the returned handle.
		_Timer = StartCoroutine("BuffTimer");
	}
	
	public void BuffOff() {
		if(_Timer != null) {
			StopCoroutine(_Timer);
			_Timer = null;
		}

		// Clearing the flag stops a later BuffReStart from reviving a buff that has been turned
		// off.
		_StopTrigger = false;

		_Gage.fillAmount = 0;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Pauses the buff: the gauge keeps its fill, and the flag tells BuffReStart to resume from it.
	/// </summary>
	public void BuffStop() {
		if(_Timer != null) {
			StopCoroutine(_Timer);
			_StopTrigger = true;
		}
	}

	public void BuffReStart() {
		if(_StopTrigger) {
			_Timer = StartCoroutine("BuffTimer");
			_StopTrigger = false;
		}
	}

	IEnumerator BuffTimer() {
		while(true) {
			yield return new WaitForSeconds(0.1f);
			// The check runs before adding, so a full gauge waits one more tick before BuffOff.
			if(_Gage.fillAmount >= 1) break;
			// Each 0.1 s tick adds 0.1 / duration. With _Time 60 that is 1/600, so the gauge is
			// full after about 60 s (about 30 s when halved). WaitForSeconds uses scaled time, so
			// filling stops while timeScale is 0.
			_Gage.fillAmount += 0.1f / (HalfCheck ? _HalfTime : _Time);
		}
		BuffOff();
	}

	public bool isActive() {
		return gameObject.activeSelf;
	}
}

public class FairyManager : MonoBehaviour {
	private static FairyManager instance;

	public Buff[] _Buffs;
	/// <summary>
	/// -1 means no offer is pending, 0 to 2 a buff, and 3 gems; Reward and HalfReward set it back
	/// to -1.
	/// </summary>
	int BuffIndex = -1;
	public Fairy TargetFairy;
	public GameObject FairyWindow;
	public BuffEffect effect;

	[HideInInspector]
	public bool HalfCheck;

	public List<int> BuffScore;
	public int BuffScoreEndAddCount;

	public UILabel _ADLabel;
	public UILabel _NomalLabel;

	int _GemCount;

	public static FairyManager GetInstance()
	{
		if(!instance)
		{
			instance = FindObjectOfType (typeof (FairyManager)) as FairyManager;
			if (!instance)
				Debug.LogError ("Singleton Error");
		}
		return instance;
	}

	public void ShowWindow() {
		GUIManager.GetInstance().ButtonSoundPlay();

		string markName;

		if(BuffIndex == 0) {
			markName = "ad_gold";
			_ADLabel.text = LanguageManager.GetInstance ().GetWord ("#AD_1_1");
			_NomalLabel.text = LanguageManager.GetInstance ().GetWord ("#AD_1_2");
		} else if(BuffIndex == 1) {
			markName = "ad_gauge";
			_ADLabel.text = LanguageManager.GetInstance ().GetWord ("#AD_2_1");
			_NomalLabel.text = LanguageManager.GetInstance ().GetWord ("#AD_2_2");
		} else if(BuffIndex == 2) {
			markName = "ad_angelshield";
			_ADLabel.text = LanguageManager.GetInstance ().GetWord ("#AD_3_1");
			_NomalLabel.text = LanguageManager.GetInstance ().GetWord ("#AD_3_2");
		} else {
			markName = "ad_jewel";
			_ADLabel.text = LanguageManager.GetInstance ().GetWord ("#AD_4_1");
			_NomalLabel.text = LanguageManager.GetInstance ().GetWord ("#AD_4_2");
		}

		Transform t = FairyWindow.transform.FindChild("Mark");
		t.gameObject.SetActive(true);
		t.GetComponent<UISprite>().spriteName = markName;

		TargetFairy.End();

		GameManager.GetInstance().inputBan();

		GUIManager.GetInstance().BlurOn();
		GUIManager.GetInstance ().StopButtonActive (false);
		// The window starts 2000 units to the right at y -139, and the move shifts it 2000 left
		// over 0.2 s. Time.timeScale is set to 0 in the callback registered on this move, not
		// here.
		FairyWindow.transform.localPosition = Vector3.down * 139 + Vector3.right * 2000;
		FairyWindow.SetActive (true);
		CMoveBy action = FairyWindow.GetComponent<CMoveBy> ();
		action.setting (Vector3.left * 2000, 0.2f);
		action.addAtion (ShowWindow_Action);
		action.run ();
	}

	private void ShowWindow_Action() {
		Time.timeScale = 0;
	}

	public void HiedWindow() {
		GUIManager.GetInstance().BlurOff ();
		// Time is restored before the move. Input and the stop button come back in
		// HiedWindow_Action.
		Time.timeScale = 1;
		CMoveBy action = FairyWindow.GetComponent<CMoveBy> ();
		action.setting (Vector3.left * 2000, 0.2f);
		action.addAtion (HiedWindow_Action);
		action.run ();
	}

	private void HiedWindow_Action() {
		GameManager.GetInstance().inputPermit();
		GUIManager.GetInstance().StopButtonActive (true);
		FairyWindow.SetActive (false);
	}

	/// <summary>
	/// Offers only buffs that are not active, plus gems as an extra choice.
	/// </summary>
	int GetRandomIndex() {
		List<int> list = new List<int>();

		if(!_Buffs[0].isActive())
			list.Add(0);

		if(!_Buffs[1].isActive())
			list.Add(1);

		if(!_Buffs[2].isActive())
			list.Add(2);

		if(list.Count == 0)
			return 3;

		// Random.Range with ints excludes the maximum, so the value list.Count means gems. For
		// example, with buff 1 active the list is {0, 2}, and 0, 1 or 2 give buff 0, buff 2 or
		// gems, each with chance 1/3.
		int index = Random.Range(0, list.Count + 1);

		if(index == list.Count)
			return 3;

		return list[index];
	}

	public void StartFairy() {
		// Thresholds are used from the front; the last one stays and grows by
		// BuffScoreEndAddCount. For example, [100] with an add of 50 becomes 150 once the score
		// passes 100.
		if(BuffScore[0] < GameManager.GetInstance().Score) {
			if(BuffScore.Count > 1) {
				BuffScore.RemoveAt(0);
			} else {
				BuffScore[0] += BuffScoreEndAddCount;
			}

			BuffIndex = GetRandomIndex();

			TargetFairy.ActionStart();

			Syverio_AdsManager.GetInstance ().GoogleAnalytics_InGame_ShowAngel ();
		}
	}

	public void FairyEnd() {
		TargetFairy.gameObject.SetActive(false);
	}

	public void ShowAD() {
		Syverio_AdsManager.GetInstance ().ShowVideoAds (() => {
			Syverio_AdsManager.GetInstance ().GoogleAnalytics_InGame_Angel_VideoReward ();
			Reward();
		}, () => {});
	}

	public void Reward() {
		GetComponent<SoundPlayer>().Play();

		HiedWindow();

		// BuffEffect.End reads HalfCheck when it turns the buff on, so the value must hold the
		// full or half choice by then.
		if(BuffIndex == 0 || BuffIndex == 1 || BuffIndex == 2) {
			FairyWindow.transform.FindChild("Mark").gameObject.SetActive(false);
			effect.StartEffect(BuffIndex);
			HalfCheck = false;
		} else {
			// _GemCount totals gems granted through both reward paths, for GetGemCount.
			GemManager.GetInstance().Add(10);
			_GemCount += 10;
		}

		BuffIndex = -1;
	}

	public void HalfReward() {
		GetComponent<SoundPlayer>().Play();
		GUIManager.GetInstance().ButtonSoundPlay();

		HiedWindow();

		if(BuffIndex == 0 || BuffIndex == 1 || BuffIndex == 2) {
			FairyWindow.transform.FindChild("Mark").gameObject.SetActive(false);
			effect.StartEffect(BuffIndex);
			HalfCheck = true;
		} else {
			GemManager.GetInstance().Add(1);
			_GemCount++;
		}

		Syverio_AdsManager.GetInstance ().GoogleAnalytics_InGame_Angel_RealTimeReward ();

		BuffIndex = -1;
	}

	/// <summary>
	/// Pauses the three buffs, and ReStartBuff resumes only the ones paused this way.
	/// </summary>
	public void BuffAllStop() {
		_Buffs[0].BuffStop();
		_Buffs[1].BuffStop();
		_Buffs[2].BuffStop();
	}

	public void ReStartBuff() {
		_Buffs[0].BuffReStart();
		_Buffs[1].BuffReStart();
		_Buffs[2].BuffReStart();
	}

	/// <summary>
	/// Turns clicking on the fairy on or off through its collider.
	/// </summary>
	public void FairyActive(bool active) {
		TargetFairy.GetComponent<BoxCollider2D>().enabled = active;
	}

	public int GetGemCount() {
		return _GemCount;
	}
}
