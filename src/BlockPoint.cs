using UnityEngine;

/// <summary>
/// 스틱 스폰 가능한 블록의 갯수를 알려주는 클래스
/// 이걸 참조하여 UI에서 블록수가 표시를 함
/// </summary>
public class BlockPoint : MonoBehaviour {

	public GameObject coin;
	public GameObject[] Star;
	
	Transform ice;
	
	// Use this for initialization
	void Start () {
		SetSpineAni("off_stand");
	}
	
	void SetSpineAni(string ani_name)
	{
		SkeletonAnimation anim = coin.GetComponent<SkeletonAnimation>();
		anim.AnimationName = ani_name;
		anim.Reset();
		
		if(ani_name == "light_on")
		{
			anim.state.Event += delegate (Spine.AnimationState state, int trackIndex, Spine.Event e) {
				if (e.Data.name == "end")
				{
					anim.loop = true;
					anim.AnimationName = "on_stand";
					anim.Reset();
				}
			};
		}
	}
	
	public void fadeOut(){
		if(this.gameObject.activeSelf){			
			CFade fade=GetComponent<CFade>();
			fade.setting(CFade.fade.Out, 0.3f);
			fade.clear();
			Invoke("activeOff",2.0f);
			fade.run();
			
			
			SetSpineAni("light_on");
			
			// 블럭 이펙트가 붙어있는 오브젝트를 하이라키에서 강제로 빼낸다
			// 50+ 스틱 미만에서는 화면이 흔들리는 문제를 수정함
			Transform ef = transform.Find("PerfectPop");
			ef.SetParent(transform.parent);
			
			ice = ef.Find("Ice_Pop(Clone)");
			if(ice != null)
				Invoke("iceAni_1", 0.4f);
			makeStar1();

			QuestManager.GetInstance().SetQuest(1, 1);
			
			//////////////////////////////////////////////////////////////// 마스터 퀘스트(전설의 등반가)
			QuestManager.GetInstance().SetMasterQuest(4, 1);
		}
	}

	void iceAni_1()
	{
		ice.gameObject.SetActive(false);
		Invoke("iceAni_2", 0.05f);
	}
	void iceAni_2()
	{
		ice.gameObject.SetActive(true);
		Invoke("iceAni_3", 0.05f);
	}
	void iceAni_3()
	{
		ice.gameObject.SetActive(false);
	}

	void makeStar1(){
		
		Instantiate(Star[0],this.transform.position,this.transform.localRotation);
	}
	
	public void activeOff(){
		this.gameObject.SetActive(false);
	}
	public void activeOn(){
		this.gameObject.SetActive(true);
	}

}
