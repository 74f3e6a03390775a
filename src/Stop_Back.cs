/*
 * Back key on the pause screen calls pushBack. It starts latched on enable and relies on
 * Play_Back's OnDisable to re-arm it, and disabling it re-arms Play_Back.
 */
using UnityEngine;

public class Stop_Back : Android_Back
{
    public Play_Back _Play;

    void OnEnable()
    {
        Trigger = true;
    }

    override protected void OnDisable()
    {
        base.OnDisable();
        _Play.Trigger = false;
    }

    override public void Escape()
    {
        Debug.Log("Stop_Back");
        GUIManager.GetInstance().pushBack();
    }
}
