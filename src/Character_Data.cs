/*
 * Runs one character card on the selection screen: skill upgrades, unlocking with coins or gems,
 * and starting a game with that character. Start caches the GUIManager and the parent
 * UI_CharacterSelect. Every purchase saves through Syverio_DataManager and then calls resetPanel,
 * which redraws the gauge and cost and asks the parent to refresh. pushStart slides the menu away
 * and chains two animation callbacks, BlindCall and then startCall. startCall saves this
 * character's index and starts the game.
 */
using UnityEngine;

public class Character_Data : MonoBehaviour
{
    public GameManager GM;
    public GameObject GUI;
    GUIManager UIGM;
    UI_CharacterSelect mCharacter;

    public UILabel Skill_Ex;

    /// <summary>
    /// Cost of each level-up, indexed by the current level. GetLevelUpCoin reads indexes 0 to 4, so
    /// at least five entries are needed.
    /// </summary>
    public int[] LevelUpCoins;

    void Start()
    {
        this.UIGM = GUI.GetComponent<GUIManager>();
        this.mCharacter = this.transform.parent.GetComponent<UI_CharacterSelect>();

        // The localisation key comes from the parent object's name, e.g. a parent named "Hook"
        // looks up "#HookSkill".
        Skill_Ex.text = LanguageManager.GetInstance().GetWord("#" + transform.parent.name + "Skill");

        this.resetPanel();
    }

    public void pushUpButton()
    {
        GUIManager.GetInstance().ButtonSoundPlay();

        int LevelUpCoin = GetLevelUpCoin();

        // Levels stop at 5. At the cap nothing happens: no charge and no sell window.
        if (this.mCharacter.getLevel() < 5)
        {
            // Sub returns whether the coins could be spent. Only on success is the level saved as
            // "<name>_Level" = current level + 1, e.g. level 2 saves "3".
            if (CoinManager.GetInstance().Sub(LevelUpCoin))
            {
                Syverio_DataManager.Shard.Save_Data(this.mCharacter.getName() + "_Level", (this.mCharacter.getLevel() + 1) + string.Empty);
                this.resetPanel();

                // The level sent is whatever getLevel() returns after the save.
                IxtaVan.Syverio_AdsManager.GetInstance().GoogleAnalytics_Menu_SkillLvUp(transform.parent.name, mCharacter.getLevel());
            }
            else
            {
                // A failed payment opens the sell window, anchored on the object three parents up.
                SellWindow.GetInstance().SellWindowOn(transform.parent.parent.parent.gameObject);
            }
        }
    }

    public void resetPanel()
    {
        // The gauge fills in fifths, so level 3 gives fillAmount 0.6 and level 5 fills it
        // completely.
        this.transform.FindChild("SkillPanel").FindChild("Level").FindChild("Gage").GetComponent<UISprite>().fillAmount = (this.mCharacter.getLevel() / 5.0f);
        if (this.mCharacter.getLevel() == 5)
        {
            // At the maximum level the cost label shows "0", matching GetLevelUpCoin.
            this.transform.FindChild("SkillPanel").FindChild("UpButton").FindChild("UpCoin").GetComponent<UILabel>().text = "0";
        }
        else
        {
            this.transform.FindChild("SkillPanel").FindChild("UpButton").FindChild("UpCoin").GetComponent<UILabel>().text = GetLevelUpCoin().ToString();
        }

        // After redrawing, the parent selection panel refreshes its own display, so unlocks and
        // level changes show up there too.
        this.mCharacter.PanelSettion();
    }

    private int GetLevelUpCoin()
    {
        // This early return keeps level 5 from indexing past the five level-up costs.
        if (this.mCharacter.getLevel() == 5)
        {
            return 0;
        }

        return this.LevelUpCoins[this.mCharacter.getLevel()];
    }

    /// <summary>
    /// Slides the back button right by 500, the coin/gem bar left by 900 (both over 0.2 s) and the
    /// character panel down by 3000 over 0.25 s. BlindCall is registered to run when the panel's
    /// move finishes.
    /// </summary>
    public void pushStart()
    {
        GUIManager.GetInstance().ButtonSoundPlay();
        CMoveBy iBackButton = this.UIGM.SelectUI.transform.FindChild("SelectBackButton").GetComponent<CMoveBy>();
        CMoveBy Coin_Gem = this.UIGM.SelectUI.transform.FindChild("Coin_Gem").GetComponent<CMoveBy>();
        CMoveBy iCharacterPanel = this.UIGM.SelectUI.transform.FindChild("CharacterPanel").GetComponent<CMoveBy>();

        iBackButton.setting(Vector3.right * 500f, 0.2f);
        Coin_Gem.setting(Vector3.left * 900f, 0.2f);
        iCharacterPanel.setting(Vector3.down * 3000f, 0.25f);
        iCharacterPanel.addAtion(this.BlindCall);

        // UICenterOnChild is turned off so it cannot pull the panel back toward a centred child
        // while it slides away.
        iCharacterPanel.GetComponent<UICenterOnChild>().enabled = false;

        iBackButton.clear();
        iBackButton.run();
        Coin_Gem.clear();
        Coin_Gem.run();
        iCharacterPanel.run();

        if (!OneStoreCheck.GetInstance()._OneStoreCheck)
        {
            IxtaVan.Syverio_AdsManager.GetInstance().FaceBookBannerExit();
        }
    }

    /// <summary>
    /// Runs after the panel has left the screen. It hides the selection UI and spawns the blind,
    /// which slides 15 units left over 0.4 s and then calls startCall.
    /// </summary>
    void BlindCall()
    {
        this.UIGM.SelectUI.SetActive(false);
		this.UIGM.BlurOff();
        GameObject tBlind = Instantiate(this.UIGM.Blind2Object) as GameObject;

        CMoveBy iBlind = tBlind.GetComponent<CMoveBy>();

        // The fixed name lets startCall find and destroy this exact instance with GameObject.Find.
        tBlind.name = "SelectBlind";

        iBlind.setting(Vector3.left * 15f, 0.4f);
        iBlind.addAtion(this.startCall);
        iBlind.run();
    }

    /// <summary>
    /// The index is saved before the game starts, so CharacterSprite.reSet can read the same
    /// "Character" key later.
    /// </summary>
    void startCall()
    {
        Destroy(GameObject.Find("SelectBlind"));
        Syverio_DataManager.Shard.Save_Data("Character", this.getCharacterIndex());
        SceneManager.SManager.setRetryState();
        this.GM.StartSetting();
    }

    public void pushSellGoldButton()
    {
        UILabel iCoinLabel = this.transform.FindChild("SellButton").FindChild("SellButton_Gold").FindChild("SellCoin").GetComponent<UILabel>();

        // The price is read from the button's own label with the "G" removed, e.g. "300G" becomes
        // 300. A label that is not numeric makes int.Parse throw.
        int tCoin = int.Parse(iCoinLabel.text.Replace("G", string.Empty));

        if (CoinManager.GetInstance().Sub(tCoin))
        {
            // Unlocking saves "True" under the parent object's name. resetPanel then lets the card
            // redraw.
            Syverio_DataManager.Shard.Save_Data(this.transform.parent.name, "True");
            this.resetPanel();

            IxtaVan.Syverio_AdsManager.GetInstance().GoogleAnalytics_Menu_Opened(this.transform.parent.name);
        }
        else
        {
            SellWindow.GetInstance().SellWindowOn(transform.parent.parent.parent.gameObject);
        }

    }

    public void pushSellGemButton()
    {
        UILabel iGemLabel = this.transform.FindChild("SellButton").FindChild("SellButton_Gem").FindChild("SellCoin").GetComponent<UILabel>();

        int myGem = int.Parse(Syverio_DataManager.Shard.Load_Data("Gem"));
        // Same as the gold purchase, but the gem price is the label with "J" removed.
        int tGem = int.Parse(iGemLabel.text.Replace("J", string.Empty));

        if (GemManager.GetInstance().Sub(tGem))
        {
            Syverio_DataManager.Shard.Save_Data(this.transform.parent.name, "True");
            this.resetPanel();


            Debug.Log(transform.parent.name);
        }
        else
        {
            SellWindow.GetInstance().SellWindowOn(transform.parent.parent.parent.gameObject);
        }

    }

    /// <summary>
    /// Turns the character's name into the index string saved as "Character". Unknown names fall
    /// back to "0", the same as the first entry.
    /// </summary>
    private string getCharacterIndex()
    {
        string tName = mCharacter.getName();

        if (tName == "Jack")
            return 0.ToString();

        else if (tName == "Flora")
            return 1.ToString();

        else if (tName == "Hook")
            return 2.ToString();

        else if (tName == "Skull")
            return 3.ToString();

        else if (tName == "Baba")
            return 4.ToString();

        else if (tName == "Heath")
            return 5.ToString();

        else if (tName == "Tolphine")
            return 6.ToString();

        else if (tName == "Santa")
            return 7.ToString();

        else if (tName == "Tina")
            return 8.ToString();

        else if (tName == "ChunYang")
            return 9.ToString();

        else if (tName == "Robo")
            return 10.ToString();

        else
            return 0.ToString();
    }

}
