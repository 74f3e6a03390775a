/*
 * Opens and closes the shop over a calling window, and runs the shop's buy popup. SellWindowOn
 * remembers and hides the caller, then slides the shop and a coin panel in. For the caller named
 * "RedyUI" it also creates a banner. SellWindowOff reverses these steps, and SellWindowOffEnd
 * shows the caller again after the coin move. PopupOn stores the chosen ShopInfo that PopupOK and
 * PopupOff then act on.
 */
using UnityEngine;

public class SellWindow : MonoBehaviour {

	public GameObject Coin;
	public ShopWindow	_Shop;

	[HideInInspector]
	public GameObject	CallWindow;

	static SellWindow instance;
	
	public static SellWindow GetInstance()
	{
		if(!instance)
		{
			instance = FindObjectOfType(typeof(SellWindow)) as SellWindow;
			if(!instance)
			{
				Debug.LogError("Singleton Error");
				return null;
			}
		}
		return instance;
	}
	
	public void SellWindowOn(GameObject call)
	{
		CallWindow = call;

		GUIManager.GetInstance().ButtonSoundPlay();
		GUIManager.GetInstance().BlurOn();
		Coin.SetActive(true);
		_Shop.gameObject.SetActive(true);
		CallWindow.SetActive(false);
		// The shop starts 2000 units to the right and moves 2000 units left over 0.2 s, ending at
		// the origin.
		_Shop.gameObject.transform.localPosition = Vector3.right *2000.0f;
		CMoveBy move = _Shop.gameObject.GetComponent<CMoveBy>();
		move.setting(new Vector3(-2000.0f,0.0f,0.0f), 0.2f);
		move.clear();
		move.run();
		// The coin panel starts at y 2400 (1500 + 900) and drops 900 units over 0.22 s, ending at
		// y 1500.
		Coin.transform.localPosition = new Vector3(-490.0f,1500.0f,0.0f )+ Vector3.up*900.0f ;
		CMoveBy coin = Coin.GetComponent<CMoveBy>();
		coin.setting(Vector3.down *900.0f , 0.22f);
		coin.clear();
		coin.run(); 
		if(CallWindow.name == "RedyUI")
		{
			if(OneStoreCheck.GetInstance()._OneStoreCheck)
			{
				IxtaVan.Syverio_AdsManager.GetInstance().BannerCreate();
			}
			else
			{
				IxtaVan.Syverio_AdsManager.GetInstance().FaceBookBannerCreate();		
			}
		}
		IxtaVan.Syverio_AdsManager.GetInstance().GoogleAnalytics_Menu_VisitStore();
	}
	
	public void SellWindowOff()
	{
		GUIManager.GetInstance().ButtonSoundPlay();

		// Blur off and banner removal run only for the "RedyUI" caller, matching the banner
		// created when the shop opened.
		if(CallWindow.name == "RedyUI")
		{
			GUIManager.GetInstance().BlurOff();
			if(OneStoreCheck.GetInstance()._OneStoreCheck)
			{
				IxtaVan.Syverio_AdsManager.GetInstance().BannerShow(false);
			}
			else
			{
				IxtaVan.Syverio_AdsManager.GetInstance().FaceBookBannerExit();		
			}
		}
		
		CMoveBy move = _Shop.gameObject.GetComponent<CMoveBy>();
		move.setting(new Vector3(-2000.0f,0.0f,0.0f), 0.2f);
		move.clear();
		move.run();
		CMoveBy coin = Coin.GetComponent<CMoveBy>();
		coin.setting(Vector3.up*900.0f , 0.22f);
		coin.clear();
		// The finish callback sits on the coin move, which at 0.22 s outlasts the 0.2 s shop move.
		coin.addAtion(SellWindowOffEnd);
		coin.run();
	}

	private void SellWindowOffEnd()
	{
		Coin.SetActive(false);
		_Shop.gameObject.SetActive(false);
		CallWindow.SetActive(true);
	}

	public	GameObject	_Popup;
	public UILabel	_Title;
	public UILabel	_Main;
	private ShopInfo	_Info;

	public void PopupOn(ShopInfo info)
	{
		GUIManager.GetInstance().ButtonSoundPlay();
		_Shop.InputActive(false);
		_Info = info;
		// The title is "Gx" or "Jx" followed by the count. In the localized template, "@@" becomes
		// the item count and "##" becomes the price.
		_Title.text = (info._Money == ShopInfo.Money.Gold ? "Gx" : "Jx") + info._Count;
		if(info._Money == ShopInfo.Money.Gem)
			_Main.text = LanguageManager.GetInstance().GetWord("#GetGem").Replace("@@", info._Count.ToString()).Replace("##", info._Price.ToString());
		else
			_Main.text = LanguageManager.GetInstance().GetWord("#GetGold").Replace("@@", info._Count.ToString()).Replace("##", info._Price.ToString());
		_Popup.SetActive(true);
	}
	public void PopupOff()
	{
		GUIManager.GetInstance().ButtonSoundPlay();
		if(_Info._Money == ShopInfo.Money.Gem)
		{
			IxtaVan.Syverio_AdsManager.GetInstance().GoogleAnalytics_Menu_StoreBuyGemNo(_Info._Count);
		}
		else if(_Info._Money == ShopInfo.Money.Gold)
		{
			IxtaVan.Syverio_AdsManager.GetInstance().GoogleAnalytics_Menu_StoreBuyGoldNo(_Info._Count);
		}
		_Info = null;
		_Shop.InputActive(true);
		_Popup.SetActive(false);
	}
	public void PopupOK()
	{
		if(_Info != null)
		{
			if(_Info._Money == ShopInfo.Money.Gold)
			{
				// Gold is bought with gems. The gold is added and the popup closed only when Sub
				// reports success, otherwise the popup stays open.
				if(GemManager.GetInstance().Sub(_Info._Price))
				{
					CoinManager.GetInstance().Add(_Info._Count);
					IxtaVan.Syverio_AdsManager.GetInstance().GoogleAnalytics_Menu_StoreBuyGoldYes(_Info._Count);
					PopupOff();
				}
			}
			else
			{
				// Gem packs are matched by a count of 100, 300 or 750 and sent to one of two
				// purchase paths chosen by _OneStore. Other counts do nothing and leave the popup
				// open.
				if(_Info._Count == 100)	
				{
					if(_OneStore)
					{
						OneStoreIapManager.GetInstance().CallPaymentRequest_1();
					}
					else
					{
						InAppManager.GetInstance().RequestBuy("fh_iap_gem_a");
					}	
				}
				else if(_Info._Count == 300)	
				{
					if(_OneStore)
					{
						OneStoreIapManager.GetInstance().CallPaymentRequest_2();
					}
					else
					{
						InAppManager.GetInstance().RequestBuy("fh_iap_gem_b");
					}
				}
				else if(_Info._Count == 750)	
				{					
					
					if(_OneStore)
					{
						OneStoreIapManager.GetInstance().CallPaymentRequest_3();
					}
					else
					{
						InAppManager.GetInstance().RequestBuy("fh_iap_gem_c");
					}
				}
			}
		}
	}
	public bool _OneStore;
}
