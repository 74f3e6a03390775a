/*
 * Back key closes the again window by calling AgainWindowOff.
 */
using UnityEngine;

public class Again_Back : Android_Back
{
    public AgainWindow _Again;

    override public void Escape()
    {
        _Again.AgainWindowOff();
    }
}
