/*
 * Back key closes the ranking window through RankingWindowOff.
 */
using UnityEngine;

public class Ranking_Back : Android_Back
{
    public Ranking _Ranking;

    override public void Escape()
    {
        _Ranking.RankingWindowOff();
    }
}
