using UnityEngine;

/// <summary>
/// 보석 클래스
/// 보석 획득 시 스파인 애니매이션이 동작하며 오름에 가까운 모션으로 유저 입수 
/// </summary>
public class Gem : MonoBehaviour {

	private SkeletonAnimation sAni;

	void Awake()
	{
		sAni = GetComponent<SkeletonAnimation>();
	}
       
	public void GetGem() {
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<AudioSource>().Play();

		sAni.AnimationName = "get";
		sAni.loop = false;
		sAni.Reset();

		Syverio_DataManager.Shard.Save_Data("Gem", (int.Parse(Syverio_DataManager.Shard.Load_Data("Gem")) + 1).ToString());
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
		if (coll.tag == "Player")
        {
            GetGem();
        }
    }
}
