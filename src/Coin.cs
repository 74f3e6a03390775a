using UnityEngine;

/// <summary>
/// 코인 클래스
/// 동전 획득 시 게임 내에서만 쓸 수 있는 Y 화폐(코인)이 증가하는 연출과 함께 오름
/// </summary>
public class Coin : MonoBehaviour {

	public int	_CoinValue;

	public void GetCoin() {
		GetComponent<CircleCollider2D>().enabled = false;
		GetComponent<Animator>().SetBool("Get_Trigger",true);

		AudioSource source = GetComponent<AudioSource>();
		if(source.enabled)	GetComponent<AudioSource>().Play();

		CoinManager.GetInstance().Add( _CoinValue );
	}

	void OnTriggerEnter2D(Collider2D coll){
		if(coll.tag =="Player" && coll.GetComponent<PlayCharacter>().SuperModTrigger == false) {
			GetCoin();
		}
	}
}
