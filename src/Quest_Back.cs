/*
 * Back key closes the quest window through the assigned QuestButton.
 */
using UnityEngine;

public class Quest_Back : Android_Back
{
    public QuestButton _Sell;

    override public void Escape()
    {
        _Sell.OffQuestWindow();
    }
}
