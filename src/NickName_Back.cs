/*
 * Back key closes the nickname window through Ranking.NickNameWindowOff.
 */
using UnityEngine;

public class NickName_Back : Android_Back {

    public Ranking _Ranking;

    override public void Escape()
    {
        _Ranking.NickNameWindowOff();
    }
}
