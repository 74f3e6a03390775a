/*
 * Back key closes the exit window; it is ignored for half a second after the window opens.
 */
using UnityEngine;

public class Exit_Back : Android_Back
{
    public ExitWindow _Exit;

    void OnEnable()
    {
        Trigger = true;
        Invoke("InputOn", 0.5f);
    }

    void InputOn()
    {
        Trigger = false;
    }

    override public void Escape()
    {
        _Exit.ExitWindowOff();
    }
}
