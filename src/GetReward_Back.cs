/*
 * Back key closes the reward window through Ranking.RewardWindowOff.
 */
using UnityEngine;

public class GetReward_Back : Android_Back {

    public Ranking _Ranking;

    override public void Escape()
    {
        _Ranking.RewardWindowOff();
    }
}
