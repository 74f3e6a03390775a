/*
 * Back key hides the fairy window. While enabled it latches Play_Back, and it re-arms Play_Back on
 * disable.
 */
using UnityEngine;

public class Fairy_Back : Android_Back
{
    public Play_Back _Play;

    void OnEnable()
    {
        _Play.Trigger = true;
    }

    override protected void OnDisable()
    {
        base.OnDisable();
        _Play.Trigger = false;
    }

    override public void Escape()
    {
        FairyManager.GetInstance().HiedWindow();
    }
}
