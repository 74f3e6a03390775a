using UnityEngine;

/// <summary>
/// 게임 시작할 때 스택에서 나오는 대결자 이미지(현재 프로필 이미지로 임시 진행 중)
/// 1p 모드에서는 고스트로 사용될 예정
/// 점수 관련 정보도 제공
/// </summary>
public class FaceBar : MonoBehaviour {
	
	public UISprite		Front;
	public GameObject 	Rank;
	public UITexture	Face;
	public UILabel		Score;
	
	public void Setting(Texture mFace, string mScore)
	{
		Face.mainTexture = mFace;
		Score.text = mScore;
		
		On();
	}
	
	public void On()
	{
		Front.gameObject.SetActive(true);
		if(Rank != null)
		Rank.SetActive(true);
		Face.gameObject.SetActive(true);
		Score.gameObject.SetActive(true);
	}
	
	public void Off()
	{
		Front.gameObject.SetActive(false);
		if(Rank != null)
		Rank.SetActive(false);
		Face.gameObject.SetActive(false);
		Score.gameObject.SetActive(false);
	}
}
