using UnityEngine;

/// <summary>
/// 게임 진행 화면 요소 중 하나
/// 게임 일시중지 버튼 컨트롤 클래스
/// </summary>
public class PlayButton : MonoBehaviour {
	
	public Sprite button; //pause, play버튼
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

}
