using UnityEngine;

/// <summary>
/// 화면에 표시되는 Blind 오브젝트
/// 게임 리스타트/일시중지 등
/// 기존에는 Blind 입수 시 리턴 함수를 지정할 수 없어서 모션 끝난 후 커맨드 패턴으로 진행하고 있으나
/// 추후에 자유로운 지정이 있는 방식으로 바뀔 수 있을 듯
/// </summary>
public class Blind : MonoBehaviour {
	
	public delegate void AtionDelegate();
	
	public AtionDelegate Ation_one;

	public void end(){
		Destroy(this.gameObject);
	}
	
	public void Ation(){
		if(Ation_one!=null)	Ation_one();
	}

	public void setAtion(AtionDelegate NA){
		Ation_one=NA;
	}
	
	public void stop(){
	}
	public void start(){
	}
}
