/*
 * Back key closes the season reward popup. While shown it latches Ranking_Back, and it re-arms
 * Ranking_Back half a second after hiding.
 */
using UnityEngine;

public class SeasonReward_Back : Android_Back
{
    public Ranking _RankWindow;
    public Ranking_Back _Rank;

    void OnEnable()
    {
        _Rank.Trigger = true;
    }

    override protected void OnDisable()
    {
        base.OnDisable();
        Invoke("InputOn", 0.5f);
    }

    void InputOn()
    {
        _Rank.Trigger = false;
    }

    override public void Escape()
    {
        _RankWindow.SeasonDetailPopupOff();
    }
}
