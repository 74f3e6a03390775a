/*
 * Back key closes the stage select window via SelectWindowOff.
 */
using UnityEngine;

public class StageSelect_Back : Android_Back
{
    public StageSelect _Stage;

    override public void Escape()
    {
        _Stage.SelectWindowOff();
    }
}
