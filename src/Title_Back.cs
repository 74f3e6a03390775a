/*
 * Back key on the title screen. In Korean it shows the close ad until _isClose is true, and after
 * that the exit window. In any other language the exit window opens straight away.
 */
using UnityEngine;

public class Title_Back : Android_Back
{
    public ExitWindow _Exit;

    public bool _isClose;

    override public void Escape()
    {


        if (LanguageManager.GetInstance().GetLanguage() == SystemLanguage.Korean)
        {
            if (!_isClose)
            {
                // 닫피 날리기
                IxtaVan.Syverio_AdsManager.GetInstance().Tnk_CloseAds();
            }
            else
            {
                _Exit.ExitWindowOn();
            }
        }
        else
        {
            _Exit.ExitWindowOn();
        }
    }
}
