/*
 * Counts LoadFullAD calls and asks for an interstitial to load once the count reaches _ADCount.
 * The ad manager's loaded event resets the count to zero, so each later call asks again until a
 * load succeeds. The object survives scene loads.
 */
using UnityEngine;
using IxtaVan;

public class FullADCheck : MonoBehaviour {
	public int _ADCount;

	private static FullADCheck instance;

	int _Count;

	public static FullADCheck GetInstance(){
		if(!instance)
		{
			instance = FindObjectOfType (typeof (FullADCheck)) as FullADCheck;
			if (!instance)
				Debug.LogError ("Singleton Error");
		}
		return instance;
	}
	
	void Start() {
		DontDestroyOnLoad (gameObject);

		Syverio_AdsManager.GetInstance ().FB_InMobi_InterstitialLoaded += ()=>{
			_Count = 0;
		};
	}
	
	public void LoadFullAD() {
		_Count++;
		
		if(_Count >= _ADCount) {
			IxtaVan.Syverio_AdsManager.GetInstance().FB_InMobi_InterstitialLoad();
		}
	}

	public void ShowFullAD() {
		IxtaVan.Syverio_AdsManager.GetInstance().FB_InMobi_InterstitialShow();
	}
}
