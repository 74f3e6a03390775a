/*
 * Runs the revive window that appears over the game-over window, letting the player continue by
 * watching a video ad or spending 10 gems. Opening and closing slide the window sideways with its
 * CMoveBy component over 0.2 seconds, swapping it with _GameOverWindow. A successful revive goes
 * through Again, which resets the player character, clears meteors and restarts the timer. Again
 * then slides the window away and chains AgainEnd, which restores play state only after the
 * animation finishes.
 */
using UnityEngine;
using IxtaVan;

public class AgainWindow : MonoBehaviour
{

    //부활 윈도우
    public GameObject _GameOverWindow;
    public UIButton _ADButton;
    void OnEnable()
    {
        SetADButton();
    }

    public void ShowAD()
    {
        // The first callback runs only when the video succeeds, so revive and its analytics event
        // happen then; on failure NoRevive does nothing and the window stays open.
        Syverio_AdsManager.GetInstance().ShowVideoAds(
        () =>
        {
            Again();   //부활 처리
            Syverio_AdsManager.GetInstance().GoogleAnalytics_InGame_Continue_VideoAds();
        }, NoRevive);
    }
    static Syverio_AdsManager.Fail NoRevive = () =>
    {
    };

    public void AgainWindowOn()
    {
        GUIManager.GetInstance().ButtonSoundPlay();
        _GameOverWindow.SetActive(false);
        gameObject.SetActive(true);

        // Placing the window 2000 units right and moving it by -2000 over 0.2 seconds makes it
        // slide in to an x of 0.
        transform.localPosition = Vector3.right * 2000f;
        CMoveBy Mb = gameObject.GetComponent<CMoveBy>();
        Mb.setting(new Vector3(-2000f, 0f, 0f), 0.2f);
        Mb.clear();
        Mb.run();
    }
    public void AgainWindowOff()
    {
        GUIManager.GetInstance().ButtonSoundPlay();
        CMoveBy Mb = gameObject.GetComponent<CMoveBy>();
        Mb.setting(new Vector3(-2000f, 0f, 0f), 0.2f);
        Mb.clear();
        // AgainWindowOffEnd runs after the slide, so the game-over window reappears only once this
        // window has moved out.
        Mb.addAtion(new CAtion.ation(AgainWindowOffEnd));
        Mb.run();
    }
    void AgainWindowOffEnd()
    {
        _GameOverWindow.SetActive(true);
        gameObject.SetActive(false);
    }

    public void PushGemAgain()
    {
        // When Sub returns false, no revive happens; the sell window opens instead and receives
        // this window's object.
        if (GemManager.GetInstance().Sub(10))
        {
            GUIManager.GetInstance().ButtonSoundPlay();
            Again();
            Syverio_AdsManager.GetInstance().GoogleAnalytics_InGame_Continue_GEM();
        }
        else
            SellWindow.GetInstance().SellWindowOn(gameObject);
    }

    public void SetADButton()
    {
        _ADButton.isEnabled = true;
    }

    void Again()
    {
        GUIManager.GetInstance().ButtonSoundPlay();
        GUIManager.GetInstance().BlurOff();

        TimeOverManager.GetInstance().StartTimer();
        // Every object tagged Meteor is told to end its flight so nothing is left in the air when
        // play resumes.
        GameObject[] Obj = GameObject.FindGameObjectsWithTag("Meteor");
        foreach (GameObject ob in Obj)
            ob.GetComponentInChildren<enemy_fly>().fly_end();

        GameManager.GetInstance().PC.StopState = false;

        Animator Anim = GameManager.GetInstance().PC.GetComponent<Animator>();
        Anim.SetBool("Death_Trigger", false);
        Anim.SetBool("Jump_Trigger", false);
        Anim.SetBool("Run_Trigger", false);
        Anim.SetBool("Stop_Trigger", false);

        // Puts the player 0.73 units above the selected entry of PalyCharacter, picked by
        // CharacterIndex, with its rotation cleared.
        GameManager.GetInstance().PC.transform.localPosition = GameManager.GetInstance().PalyCharacter[GameManager.GetInstance().CharacterIndex].transform.localPosition + Vector3.up * 0.73f;
        GameManager.GetInstance().PC.transform.localEulerAngles = Vector3.zero;

        // Removes any stick still attached to the current block.
        Stick stick = GameManager.GetInstance().PresentBlock.GetComponentInChildren<Stick>();
        if (stick != null)
            Destroy(stick.gameObject);
        CMoveBy Mb = gameObject.GetComponent<CMoveBy>();
        Mb.setting(new Vector3(-2000f, 0f, 0f), 0.2f);
        Mb.clear();
        // AgainEnd is chained to the end of the slide, so play state returns only after the window
        // has left.
        Mb.addAtion(new CAtion.ation(AgainEnd));
        Mb.run();

        // Banners are rebuilt only when the OneStore flag is false.
        if (!OneStoreCheck.GetInstance()._OneStoreCheck)
        {
            Syverio_AdsManager.GetInstance().FaceBookBannerExit();
            Syverio_AdsManager.GetInstance().BannerCreate();
        }
    }
    void AgainEnd()
    {
        // Hides the container holding the game-over window but re-enables the window itself, so it
        // shows the next time its parent opens.
        _GameOverWindow.transform.parent.gameObject.SetActive(false);
        _GameOverWindow.SetActive(true);
        gameObject.SetActive(false);
        GUIManager.GetInstance().PlayUIShow();

        GameManager.GetInstance().PresentState = GameManager.GameState.StickState;
        GameManager.GetInstance().inputPermit();
        GameManager.GetInstance().PC.SuperMod(false);
        // Counts successful revives.
        GameManager.GetInstance()._AgainCount++;

        FairyManager.GetInstance().ReStartBuff();
    }
}
