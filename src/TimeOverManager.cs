/*
 * Runs the rising-water timer. A coroutine adds 0.1 s to _TimeCount at each tick and raises _Water
 * in proportion to _TimeCount / _MaxTime. Update glides the water to each new height over one
 * tick. SubTimer pushes the count back, which lowers the water. When the count reaches _MaxTime,
 * the UI is hidden and the player dies.
 */
using UnityEngine;
using System.Collections;

public class TimeOverManager : MonoBehaviour
{
	static TimeOverManager instance;

	public GameObject _Water;

	bool _UpdateTrigger;

	float _StartHeight;
	float _EndHeight;

	float _WaterMoveTimeCount;
	float _WaterTimeCount;

	float _TimeCount;
	bool _isTimerRunning;

	private float _WaterMoveTime = 1f;
	/// <summary>
	/// Water height when the timer is full; the height reached at any moment is this value times
	/// the fraction of _MaxTime used.
	/// </summary>
	private float _MaxHeight = 2.52f;
	public float _MaxTime = 10f;
	private float _Interval = 0.1f;

	public static TimeOverManager GetInstance()
	{
		if (instance == null)
		{
			instance = FindObjectOfType<TimeOverManager>();
			if (instance == null)
			{
				Debug.LogError("Singleton Error");
			}
		}

		return instance;
	}

	void Update()
	{
		if (_UpdateTrigger)
		{
			_WaterTimeCount += Time.deltaTime;
			_WaterMoveTimeCount = _WaterTimeCount / _WaterMoveTime;

			// Sets the whole localPosition, so x and z are zeroed and only y follows the water
			// height.
			_Water.transform.localPosition = Vector3.up * Mathf.Lerp(_StartHeight, _EndHeight, _WaterMoveTimeCount);

			if (_WaterMoveTimeCount >= 1f)
			{
				_UpdateTrigger = false;
			}
		}
	}

	/// <summary>
	/// Starts a glide from the current y to the target height over the given number of seconds.
	/// </summary>
	void MoveWater(float height, float time)
	{
		_StartHeight = _Water.transform.localPosition.y;
		_EndHeight = height;
		_WaterTimeCount = 0f;

		_WaterMoveTime = time;

		_WaterMoveTimeCount = 0f;
		_UpdateTrigger = true;
	}

	public void TestWaterMove()
	{
		StartTimer();
	}

	public void TestWaterSub()
	{
		SubTimer(1f);
	}

	/// <summary>
	/// The _isTimerRunning guard keeps a second Timer coroutine from starting while one already
	/// runs.
	/// </summary>
	public void StartTimer()
	{
		if (_isTimerRunning)
		{
			return;
		}

		_isTimerRunning = true;
		_TimeCount = 0f;

		StartCoroutine("Timer");
	}

	/// <summary>
	/// Time refunded per normal action. In stage 4, beyond 800 points it shrinks by 1 per 500
	/// points, e.g. score 1300 gives 2.5 − 1 = 1.5, and it bottoms out at 0 from score 2050.
	/// </summary>
	public float GetNormalSub()
	{
		if (GameManager.GetInstance().StageIndex == 4)
		{
			float score = GameManager.GetInstance().Score - 800f;
			if (score > 0)
			{
				return Mathf.Clamp(2.5f - (score / 500f), 0, Mathf.Infinity);
			}
			else
			{
				return 2.5f;
			}
		}
		else
		{
			return 2.5f;
		}
	}

	/// <summary>
	/// Same rule as GetNormalSub with a base of 4, reaching 0 at score 2800 in stage 4.
	/// </summary>
	public float GetPerfectSub()
	{
		if (GameManager.GetInstance().StageIndex == 4)
		{
			float score = GameManager.GetInstance().Score - 800f;
			if (score > 0)
			{
				return Mathf.Clamp(4 - (score / 500f), 0, Mathf.Infinity);
			}
			else
			{
				return 4f;
			}
		}
		else
		{
			return 4f;
		}
	}

	public float GetMaxTime()
	{
		switch (GameManager.GetInstance().StageIndex)
		{
			case 0:
				return 12f;
			case 1:
				return 11f;
			case 2:
				return 10f;
			case 3:
				return 9f;
			default:
				return 8f;
		}
	}

	public void SubTimer(float time)
	{
		if (!_isTimerRunning)
		{
			return;
		}

		// Clamped at 0, so a large refund cannot drive the water below its empty height.
		_TimeCount = Mathf.Clamp(_TimeCount - time, 0, Mathf.Infinity);
	}

	IEnumerator Timer()
	{
		while (true)
		{
			yield return new WaitForSeconds(_Interval);

			_TimeCount += _Interval;

			Debug.Log(GetNormalSub() + ", " + GetPerfectSub());

			// E.g. _MaxTime 10 and _TimeCount 5 give a height of 1.26.
			float setHeight = _MaxHeight * Mathf.Clamp(_TimeCount / _MaxTime, 0f, 1f);
			MoveWater(setHeight, _Interval);

			if (_TimeCount >= _MaxTime)
			{
				GUIManager.GetInstance().PlayUIHide();
				GameManager.GetInstance().PC.death();
				break;
			}
		}
		_isTimerRunning = false;
	}

	public void StopTimer()
	{
		if (!_isTimerRunning)
		{
			return;
		}

		_isTimerRunning = false;
		// A string name is needed here because the coroutine was started by name.
		StopCoroutine("Timer");
	}

	/// <summary>
	/// Restarts the timer from zero, since StartTimer resets _TimeCount.
	/// </summary>
	public void ResetTimer()
	{
		StopTimer();
		StartTimer();
	}
}
