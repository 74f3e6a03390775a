/*
 * Back key on the select screen calls GUIManager's pushSelectBack.
 */
using UnityEngine;

public class Select_Back : Android_Back
{
    override public void Escape()
    {
        GUIManager.GetInstance().pushSelectBack();
    }
}
