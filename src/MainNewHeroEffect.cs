/*
 * Each time it is enabled, shows the main hero button effect if any listed hero's
 * CharacterSellCheck is false; with none, it hides it.
 */
using UnityEngine;

public class MainNewHeroEffect : MonoBehaviour {

	// 메인 메뉴의 주인공 버튼 이펙트 설정 클래스
	public GameObject		_MainHeroButtonEffect;
	public UI_CharacterSelect[]	_NewHeroes;

	void SetMainEffect() {
		for ( int i=0; i<_NewHeroes.Length; ++i ) {
			if ( _NewHeroes[i].CharacterSellCheck() == false ) {
				_MainHeroButtonEffect.SetActive(true);
				return;
			}
		}
		_MainHeroButtonEffect.SetActive(false);
	}

	void OnEnable() {
		SetMainEffect();
	}
}
