/*
 * Lets a tester change, while playing, the scroll speed of up to seven background layers in the
 * stage clone currently in the scene, and copies the chosen speeds onto the stage's _StageData
 * object when the component is disabled. On enable, Setting finds the clone for GameManager's
 * stage index and collects its BackGround components. Each layer label setter then either reads
 * the layer's live speed or reapplies the cached one. Layer n drives components 2n-2 and 2n-1, so
 * both parts of a pair get one speed. Add and Sub step by 0.1, round to one decimal, and Sub stops
 * at zero.
 */
using UnityEngine;

public class BGSpeedTester : MonoBehaviour {
	/// <summary>
	/// Indexed by the zero-based GameManager StageIndex in SaveData, while the clone name and
	/// _StageIndex use StageIndex + 1.
	/// </summary>
	public GameObject[] _StageData;

	BackGround[] _Grounds;
	/// <summary>
	/// Holds StageIndex + 1 for the stage whose speeds are cached, so a stage change can be
	/// detected.
	/// </summary>
	int _StageIndex;

	public UILabel _BG1_Label;
	public UILabel _BG2_Label;
	public UILabel _BG3_Label;
	public UILabel _BG4_Label;
	public UILabel _BG5_Label;
	public UILabel _BG6_Label;
	public UILabel _BG7_Label;

	/// <summary>
	/// -1 marks a speed not yet read from the scene; the matching label setter replaces it with the
	/// layer's live value.
	/// </summary>
	float BG1_Speed = -1;
	float BG2_Speed = -1;
	float BG3_Speed = -1;
	float BG4_Speed = -1;
	float BG5_Speed = -1;
	float BG6_Speed = -1;
	float BG7_Speed = -1;

	void OnEnable() {
		Setting();
	}

	void OnDisable() {
		// Saving needs the current stage index, so it is skipped when GetInstance returns null.
		if(GameManager.GetInstance() != null)
			SaveData(GameManager.GetInstance().StageIndex);
	}

	void Setting() {
		// On a stage change every cached speed goes back to -1, so values from the old stage are
		// never pushed onto the new one.
		if(_StageIndex != GameManager.GetInstance().StageIndex + 1) {
			_StageIndex = GameManager.GetInstance().StageIndex + 1;
			BG1_Speed = -1;
			BG2_Speed = -1;
			BG3_Speed = -1;
			BG4_Speed = -1;
			BG5_Speed = -1;
			BG6_Speed = -1;
			BG7_Speed = -1;
		}

		// For StageIndex 0 this searches for "Stage_1(Clone)".
		GameObject Stage = GameObject.Find("Stage_" + (GameManager.GetInstance().StageIndex + 1).ToString() + "(Clone)");
		// Only BackGround components under the "BackGround" child are collected, and their
		// hierarchy order decides which pair each one belongs to.
		_Grounds = Stage.transform.FindChild("BackGround").GetComponentsInChildren<BackGround>();

		BG1_Label_Set();
		BG2_Label_Set();
		BG3_Label_Set();
		BG4_Label_Set();
		BG5_Label_Set();
		BG6_Label_Set();
		BG7_Label_Set();
	}

	void BG1_Label_Set() {
		// Layer 1 needs at least two components; with fewer, the label shows "." and its Add and
		// Sub do nothing.
		if(_Grounds.Length >= 2) {
			// The first call reads element 0 only. Later calls, such as after re-enabling on the
			// same stage, push the cached value back onto both elements.
			if(BG1_Speed == -1)
				BG1_Speed = _Grounds[0].Speed;
			else {
				_Grounds[0].Speed = BG1_Speed;
				_Grounds[1].Speed = BG1_Speed;
			}

			// "N1" shows one decimal place, for example 1.5 as "1.5".
			_BG1_Label.text = BG1_Speed.ToString("N1");
		}
		else
			_BG1_Label.text = ".";
	}

	public void BG1_Add() {
		if(_Grounds.Length >= 2) {
			// Float addition drifts, for example 0.3 + 0.1 gives about 0.4000001, and GetRound
			// snaps it back to 0.4.
			BG1_Speed += 0.1f;
			BG1_Speed = GetRound(BG1_Speed);
			_Grounds[0].Speed = BG1_Speed;
			_Grounds[1].Speed = BG1_Speed;

			BG1_Label_Set();
		}
	}

	public void BG1_Sub() {
		if(_Grounds.Length >= 2) {
			// The clamp keeps speeds from going below zero: 0.05 - 0.1 gives -0.05, which becomes
			// 0.
			BG1_Speed = Mathf.Clamp(BG1_Speed - 0.1f, 0, float.PositiveInfinity);
			BG1_Speed = GetRound(BG1_Speed);
			_Grounds[0].Speed = BG1_Speed;
			_Grounds[1].Speed = BG1_Speed;

			BG1_Label_Set();
		}
	}

	/// <summary>
	/// Same pattern as layer 1 with elements 2 and 3. Layers 3 to 7 continue with elements 4 to 13
	/// and need 6 to 14 components.
	/// </summary>
	void BG2_Label_Set() {
		if(_Grounds.Length >= 4) {
			if(BG2_Speed == -1)
				BG2_Speed = _Grounds[2].Speed;
			else {
				_Grounds[2].Speed = BG2_Speed;
				_Grounds[3].Speed = BG2_Speed;
			}

			_BG2_Label.text = BG2_Speed.ToString("N1");
		}
		else
			_BG2_Label.text = ".";
	}

	public void BG2_Add() {
		if(_Grounds.Length >= 4) {
			BG2_Speed += 0.1f;
			BG2_Speed = GetRound(BG2_Speed);
			_Grounds[2].Speed = BG2_Speed;
			_Grounds[3].Speed = BG2_Speed;

			BG2_Label_Set();
		}
	}

	public void BG2_Sub() {
		if(_Grounds.Length >= 4) {
			BG2_Speed = Mathf.Clamp(BG2_Speed - 0.1f, 0, float.PositiveInfinity);
			BG2_Speed = GetRound(BG2_Speed);
			_Grounds[2].Speed = BG2_Speed;
			_Grounds[3].Speed = BG2_Speed;

			BG2_Label_Set();
		}
	}

	void BG3_Label_Set() {
		if(_Grounds.Length >= 6) {
			if(BG3_Speed == -1)
				BG3_Speed = _Grounds[4].Speed;
			else {
				_Grounds[4].Speed = BG3_Speed;
				_Grounds[5].Speed = BG3_Speed;
			}

			_BG3_Label.text = BG3_Speed.ToString("N1");
		}
		else
			_BG3_Label.text = ".";
	}

	public void BG3_Add() {
		if(_Grounds.Length >= 6) {
			BG3_Speed += 0.1f;
			BG3_Speed = GetRound(BG3_Speed);
			_Grounds[4].Speed = BG3_Speed;
			_Grounds[5].Speed = BG3_Speed;

			BG3_Label_Set();
		}
	}

	public void BG3_Sub() {
		if(_Grounds.Length >= 6) {
			BG3_Speed = Mathf.Clamp(BG3_Speed - 0.1f, 0, float.PositiveInfinity);
			BG3_Speed = GetRound(BG3_Speed);
			_Grounds[4].Speed = BG3_Speed;
			_Grounds[5].Speed = BG3_Speed;

			BG3_Label_Set();
		}
	}

	void BG4_Label_Set() {
		if(_Grounds.Length >= 8) {
			if(BG4_Speed == -1)
				BG4_Speed = _Grounds[6].Speed;
			else {
				_Grounds[6].Speed = BG4_Speed;
				_Grounds[7].Speed = BG4_Speed;
			}

			_BG4_Label.text = BG4_Speed.ToString("N1");
		}
		else
			_BG4_Label.text = ".";
	}

	public void BG4_Add() {
		if(_Grounds.Length >= 8) {
			BG4_Speed += 0.1f;
			BG4_Speed = GetRound(BG4_Speed);
			_Grounds[6].Speed = BG4_Speed;
			_Grounds[7].Speed = BG4_Speed;

			BG4_Label_Set();
		}
	}

	public void BG4_Sub() {
		if(_Grounds.Length >= 8) {
			BG4_Speed = Mathf.Clamp(BG4_Speed - 0.1f, 0, float.PositiveInfinity);
			BG4_Speed = GetRound(BG4_Speed);
			_Grounds[6].Speed = BG4_Speed;
			_Grounds[7].Speed = BG4_Speed;

			BG4_Label_Set();
		}
	}

	void BG5_Label_Set() {
		if(_Grounds.Length >= 10) {
			if(BG5_Speed == -1)
				BG5_Speed = _Grounds[8].Speed;
			else {
				_Grounds[8].Speed = BG5_Speed;
				_Grounds[9].Speed = BG5_Speed;
			}

			_BG5_Label.text = BG5_Speed.ToString("N1");
		}
		else
			_BG5_Label.text = ".";
	}

	public void BG5_Add() {
		if(_Grounds.Length >= 10) {
			BG5_Speed += 0.1f;
			BG5_Speed = GetRound(BG5_Speed);
			_Grounds[8].Speed = BG5_Speed;
			_Grounds[9].Speed = BG5_Speed;

			BG5_Label_Set();
		}
	}

	public void BG5_Sub() {
		if(_Grounds.Length >= 10) {
			BG5_Speed = Mathf.Clamp(BG5_Speed - 0.1f, 0, float.PositiveInfinity);
			BG5_Speed = GetRound(BG5_Speed);
			_Grounds[8].Speed = BG5_Speed;
			_Grounds[9].Speed = BG5_Speed;

			BG5_Label_Set();
		}
	}

	void BG6_Label_Set() {
		if(_Grounds.Length >= 12) {
			if(BG6_Speed == -1)
				BG6_Speed = _Grounds[10].Speed;
			else {
				_Grounds[10].Speed = BG6_Speed;
				_Grounds[11].Speed = BG6_Speed;
			}

			_BG6_Label.text = BG6_Speed.ToString("N1");
		}
		else
			_BG6_Label.text = ".";
	}

	public void BG6_Add() {
		if(_Grounds.Length >= 12) {
			BG6_Speed += 0.1f;
			BG6_Speed = GetRound(BG6_Speed);
			_Grounds[10].Speed = BG6_Speed;
			_Grounds[11].Speed = BG6_Speed;

			BG6_Label_Set();
		}
	}

	public void BG6_Sub() {
		if(_Grounds.Length >= 12) {
			BG6_Speed = Mathf.Clamp(BG6_Speed - 0.1f, 0, float.PositiveInfinity);
			BG6_Speed = GetRound(BG6_Speed);
			_Grounds[10].Speed = BG6_Speed;
			_Grounds[11].Speed = BG6_Speed;

			BG6_Label_Set();
		}
	}

	void BG7_Label_Set() {
		if(_Grounds.Length >= 14) {
			if(BG7_Speed == -1)
				BG7_Speed = _Grounds[12].Speed;
			else {
				_Grounds[12].Speed = BG7_Speed;
				_Grounds[13].Speed = BG7_Speed;
			}

			_BG7_Label.text = BG7_Speed.ToString("N1");
		}
		else
			_BG7_Label.text = ".";
	}

	public void BG7_Add() {
		if(_Grounds.Length >= 14) {
			BG7_Speed += 0.1f;
			BG7_Speed = GetRound(BG7_Speed);
			_Grounds[12].Speed = BG7_Speed;
			_Grounds[13].Speed = BG7_Speed;

			BG7_Label_Set();
		}
	}

	public void BG7_Sub() {
		if(_Grounds.Length >= 14) {
			BG7_Speed = Mathf.Clamp(BG7_Speed - 0.1f, 0, float.PositiveInfinity);
			BG7_Speed = GetRound(BG7_Speed);
			_Grounds[12].Speed = BG7_Speed;
			_Grounds[13].Speed = BG7_Speed;

			BG7_Label_Set();
		}
	}

	/// <summary>
	/// Scales by 10, rounds to a whole number and scales back: 1.2999 becomes 13 and then 1.3.
	/// Mathf.Round sends halves to the even number, so 0.25 becomes 0.2.
	/// </summary>
	float GetRound(float value) {
		return Mathf.Round(value * 10) * 0.1f;
	}

	/// <summary>
	/// Writes to the stage's _StageData object, not to the scene clone that Setting edited.
	/// </summary>
	void SaveData(int stage) {
		BackGround[] _bg = _StageData[stage].transform.FindChild("BackGround").GetComponentsInChildren<BackGround>();

		// Walks the components two at a time; each pair start i maps to one layer (i = 2 is layer
		// 2).
		for(int i = 0; i < _bg.Length; i += 2) {
			// Pair starts of 14 or more match no case and receive -0.1.
			float speed = -0.1f;

			switch(i) {
				case 0:
					speed = BG1_Speed;
					break;
				case 2:
					speed = BG2_Speed;
					break;
				case 4:
					speed = BG3_Speed;
					break;
				case 6:
					speed = BG4_Speed;
					break;
				case 8:
					speed = BG5_Speed;
					break;
				case 10:
					speed = BG6_Speed;
					break;
				case 12:
					speed = BG7_Speed;
					break;
			}

			_bg[i].Speed = speed;
			_bg[i + 1].Speed = speed;
		}
	}
}
