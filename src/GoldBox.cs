using UnityEngine;

/// <summary>
/// Y 화폐 (Gold 프리팹에 GoldBox 클래스가 붙어있어서 클래스를 바꿀 것을 신청했으나 승인 안됨)
/// 점프로 먹으면 Y 화폐 10개 획득
/// </summary>
public class GoldBox : MonoBehaviour {

	public GameObject Effect;

	void GetBox() {
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<Animator>().SetBool("Get_Trigger", true);
		GetComponent<AudioSource>().Play();
		CoinManager.GetInstance().Add(10);
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.tag == "Player" && coll.GetComponent<PlayCharacter>().SuperModTrigger==false ) {
			GetBox();
		}
	}

	void makeEffect() {
		GameObject ef = (GameObject)Instantiate(Effect);
		ef.transform.localPosition = transform.position;
	}
}
