/*
 * Back key on the game over screen calls GUIManager's pushHome.
 */
using UnityEngine;

public class GameOver_Back : Android_Back
{
    override public void Escape()
    {
        GUIManager.GetInstance().pushHome();
    }
}
