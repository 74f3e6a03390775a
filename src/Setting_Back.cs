/*
 * Back key on the settings screen calls GUIManager's pushOptionExit.
 */
using UnityEngine;

public class Setting_Back : Android_Back
{
    override public void Escape()
    {
        GUIManager.GetInstance().pushOptionExit();
    }
}
