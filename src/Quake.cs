using UnityEngine;

/// <summary>
/// 스틱 착지 시 흔들림 여부를 판단하기 위해 쓰이지만
/// 현재는 사용하고 있지 않고 있음
/// </summary>
public class Quake : MonoBehaviour {

	void endQuake()
	{
		GetComponent<Animator>().SetBool("quakeTrigger",false);
	}
}
