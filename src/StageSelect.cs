/*
 * Runs a stage-skip menu. Opening it slides the stage window and coin bar in, enables stage
 * buttons from saved clear flags and shows an ad banner. Picking a stage opens a price popup.
 * Confirming spends gold through CoinManager and, once the coin bar's slide-out ends, sets score
 * and stage on GameManager and starts play. Stages 2–5 map to Golds[0..3], and the price in
 * SelectGold is the only later record of the chosen stage, so Golds needs four entries; if two
 * prices are equal, the earlier stage wins.
 */
using UnityEngine;

public class StageSelect : MonoBehaviour
{
    /// <summary>
    /// Button i stands for stage i + 2, so the first button is stage 2.
    /// </summary>
    public NGUIButton[] _StageButton;
    private static StageSelect instance;
    public GameObject _Coin;
    public GameObject _StageWindow;
    public UILabel _Popup_GemLabel;
    public UILabel _Popup_ExplanationLabel;

    public GameObject _SelectPopup;
    /// <summary>
    /// Price of the popup currently open; SelectPopupOKEnd reads it back to work out which stage
    /// was picked.
    /// </summary>
    private int SelectGold;

    public UIScrollView _ScrollView;
    public UIButton _ExitButton;

    public int[] Golds;

    /// <summary>
    /// Lazy lookup: the first call searches the scene and caches the result; if no instance exists
    /// it logs an error and returns null.
    /// </summary>
    public static StageSelect GetInstance()
    {
        if (!instance)
        {
            instance = FindObjectOfType(typeof(StageSelect)) as StageSelect;
            if (!instance)
            {
                Debug.LogError("Singleton Error");
            }
        }
        return instance;
    }

    /// <summary>
    /// Button i is active only when stage i + 2 is saved as cleared; for example i = 0 checks
    /// "Stage_Select_2".
    /// </summary>
    void SetStageButton()
    {
        for (int i = 0; i < _StageButton.Length; i++)
        {
            bool arg = GetStageClear(i + 2);
            _StageButton[i].SetActive(arg);
        }
    }

    /// <summary>
    /// Saves every stage from 2 up to stageIndex as cleared, so clearing 4 also writes 2 and 3.
    /// Nothing is written when stageIndex is already cleared or is below 2.
    /// </summary>
    public void SetStageClear(int stageIndex)
    {
        if (!GetStageClear(stageIndex))
        {
            for (int i = 2; i <= stageIndex; i++)
            {
                Syverio_DataManager.Shard.Save_Data("Stage_Select_" + i.ToString(), bool.TrueString);
            }
        }
    }

    /// <summary>
    /// A missing key is saved as false and reported false, so the first read creates the entry. A
    /// stored value that is not a bool string makes bool.Parse throw.
    /// </summary>
    public bool GetStageClear(int stageIndex)
    {
        string gold = Syverio_DataManager.Shard.Load_Data("Stage_Select_" + stageIndex.ToString());
        if (gold == null)
        {
            Syverio_DataManager.Shard.Save_Data("Stage_Select_" + stageIndex.ToString(), bool.FalseString);
            return false;
        }
        return bool.Parse(gold);
    }

    public void SelectWindowOn()
    {
        GUIManager.GetInstance().ButtonSoundPlay();
        GUIManager.GetInstance().BlurOn();

        SetStageButton();

        _Coin.SetActive(true);
        _StageWindow.SetActive(true);

        _ScrollView.ResetPosition();

        GUIManager.GetInstance().RedyUI.SetActive(false);

        // Placed 2000 units right, then moved by -2000 over 0.2 s, so the window comes to rest at
        // x = 0.
        _StageWindow.transform.localPosition = Vector3.right * 2000;
        CMoveBy window = _StageWindow.GetComponent<CMoveBy>();
        window.setting(new Vector3(-2000, 0, 0), 0.2f);
        window.clear();
        window.run();

        // Starts 900 above its target at y = 2400 and moves down 900 over 0.22 s, ending at (-490,
        // 1500).
        _Coin.transform.localPosition = new Vector3(-490, 1500, 0) + Vector3.up * 900;
        CMoveBy coin = _Coin.GetComponent<CMoveBy>();
        coin.setting(Vector3.down * 900, 0.22f);
        coin.clear();
        coin.run();

        if (OneStoreCheck.GetInstance()._OneStoreCheck)
        {
            IxtaVan.Syverio_AdsManager.GetInstance().BannerCreate();
        }
        else
        {
            IxtaVan.Syverio_AdsManager.GetInstance().FaceBookBannerCreate();
        }
    }

    public void SelectWindowOff()
    {
        GUIManager.GetInstance().ButtonSoundPlay();
        GUIManager.GetInstance().BlurOff();

        if (OneStoreCheck.GetInstance()._OneStoreCheck)
        {
            IxtaVan.Syverio_AdsManager.GetInstance().BannerShow(false);
        }
        else
        {
            IxtaVan.Syverio_AdsManager.GetInstance().FaceBookBannerExit();
        }

        // The coin bar's move (0.22 s) outlasts the window's (0.2 s), so its completion callback
        // SelectWindowExit hides both only after both slides end.
        CMoveBy window = _StageWindow.GetComponent<CMoveBy>();
        window.setting(new Vector3(-2000, 0, 0), 0.2f);
        window.clear();
        window.run();

        CMoveBy coin = _Coin.GetComponent<CMoveBy>();
        coin.setting(Vector3.up * 900, 0.22f);
        coin.clear();
        coin.addAtion(new CAtion.ation(SelectWindowExit));
        coin.run();
    }

    void SelectWindowExit()
    {
        _Coin.SetActive(false);
        _StageWindow.SetActive(false);

        GUIManager.GetInstance().RedyUI.SetActive(true);
    }

    /// <summary>
    /// Stage list input is disabled first so it can't be used behind the popup; SelectPopupEnd or
    /// SelectPopupOKEnd turn it back on.
    /// </summary>
    void SelectPopupOn(int gold)
    {
        SelectWindowInput(false);
        SelectGold = gold;
        _Popup_GemLabel.text = "G X " + gold.ToString();
        // Stage number for the text; it stays empty when gold matches no Golds entry. "@@" becomes
        // the price and "##" the stage, e.g. Golds[1] gives "3".
        string s = string.Empty;
        if (gold == Golds[0]) s = "2";
        else if (gold == Golds[1]) s = "3";
        else if (gold == Golds[2]) s = "4";
        else if (gold == Golds[3]) s = "5";
        _Popup_ExplanationLabel.text = (LanguageManager.GetInstance().GetWord("#StageSelect")).Replace("@@", gold.ToString()).Replace("##", s);

        GUIManager.GetInstance().ButtonSoundPlay();
        _SelectPopup.SetActive(true);
        _SelectPopup.transform.localPosition = Vector3.right * 2000;
        CMoveBy popup = _SelectPopup.GetComponent<CMoveBy>();
        popup.setting(new Vector3(-2000, 0, 0), 0.2f);
        popup.clear();
        popup.run();
    }

    public void SelectPopupOK()
    {
        GUIManager.GetInstance().ButtonSoundPlay();
        // Sub reports whether the gold was deducted. On failure the sell window opens with this
        // object, and the popup stays up with the list input still off.
        if (CoinManager.GetInstance().Sub(SelectGold))
        {
            GUIManager.GetInstance().BlurOff();
            if (!OneStoreCheck.GetInstance()._OneStoreCheck)
            {
                IxtaVan.Syverio_AdsManager.GetInstance().FaceBookBannerExit();
            }
            CMoveBy window = _StageWindow.GetComponent<CMoveBy>();
            window.setting(new Vector3(-2000, 0, 0), 0.2f);
            window.clear();
            window.run();

            CMoveBy coin = _Coin.GetComponent<CMoveBy>();
            coin.setting(Vector3.up * 900, 0.22f);
            coin.clear();
            coin.addAtion(new CAtion.ation(SelectPopupOKEnd));
            coin.run();
        }
        else
        {
            SellWindow.GetInstance().SellWindowOn(gameObject);
        }
    }

    /// <summary>
    /// Called when the coin bar finishes sliding out. A match on Golds[k] sets Score to
    /// NextStageScore[k], calls StageChange(k + 1) and reports stage k + 2; e.g. Golds[0] gives
    /// StageChange(1) and reports 2.
    /// </summary>
    void SelectPopupOKEnd()
    {
        SelectWindowInput(true);
        _SelectPopup.SetActive(false);
        _Coin.SetActive(false);
        _StageWindow.SetActive(false);

        if (SelectGold == Golds[0]) 
        {
            GameManager.GetInstance().Score = GameManager.GetInstance().NextStageScore[0];
            GameManager.GetInstance().StageChange(1);
            IxtaVan.Syverio_AdsManager.GetInstance().GoogleAnalytics_InGame_Item_OverStage(2);
        }
        else if (SelectGold == Golds[1])
        {
            GameManager.GetInstance().Score = GameManager.GetInstance().NextStageScore[1];
            GameManager.GetInstance().StageChange(2);
            IxtaVan.Syverio_AdsManager.GetInstance().GoogleAnalytics_InGame_Item_OverStage(3);
        }
        else if (SelectGold == Golds[2])
        {
            GameManager.GetInstance().Score = GameManager.GetInstance().NextStageScore[2];
            GameManager.GetInstance().StageChange(3);
            IxtaVan.Syverio_AdsManager.GetInstance().GoogleAnalytics_InGame_Item_OverStage(4);
        }
        else if (SelectGold == Golds[3])
        {
            GameManager.GetInstance().Score = GameManager.GetInstance().NextStageScore[3];
            GameManager.GetInstance().StageChange(4);
            IxtaVan.Syverio_AdsManager.GetInstance().GoogleAnalytics_InGame_Item_OverStage(5);
        }
        // Runs in every case, even when the price matched no entry.
        GUIManager.GetInstance().pushPlay();
    }

    /// <summary>
    /// Closes without spending; SelectPopupEnd restores input after the slide.
    /// </summary>
    public void SelectPopupOff()
    {
        GUIManager.GetInstance().ButtonSoundPlay();
        CMoveBy popup = _SelectPopup.GetComponent<CMoveBy>();
        popup.setting(new Vector3(-2000, 0, 0), 0.2f);
        popup.clear();
        popup.addAtion(new CAtion.ation(SelectPopupEnd));
        popup.run();
    }

    void SelectPopupEnd()
    {
        SelectWindowInput(true);
        _SelectPopup.SetActive(false);
    }

    /// <summary>
    /// Stage buttons, exit button and scroll view are switched together, so scrolling is locked
    /// while the popup is open.
    /// </summary>
    public void SelectWindowInput(bool trigger)
    {
        for (int i = 0; i < _StageButton.Length; i++)
        {
            _StageButton[i].Input(trigger);
        }

        _ExitButton.enabled = trigger;
        _ScrollView.enabled = trigger;
    }

    /// <summary>
    /// Stage numbers outside 2–5 are ignored and open no popup.
    /// </summary>
    public void Select(int _stage)
    {
        if (_stage == 2) SelectPopupOn(Golds[0]);
        else if (_stage == 3) SelectPopupOn(Golds[1]);
        else if (_stage == 4) SelectPopupOn(Golds[2]);
        else if (_stage == 5) SelectPopupOn(Golds[3]);
    }
}
