/*
 * Back key closes the language window. It ignores input for half a second after opening and
 * latches Setting_Back while open, re-arming Setting_Back on disable.
 */
using UnityEngine;

public class Languge_Back : Android_Back
{
    public Setting_Back _Setting;
    public LanguageWindow _Language;

    override protected void OnDisable()
    {
        base.OnDisable();
        _Setting.Trigger = false;
    }

    void OnEnable()
    {
        Trigger = true;
        Invoke("InputOn", 0.5f);
        _Setting.Trigger = true;
    }

    void InputOn()
    {
        Trigger = false;
    }

    override public void Escape()
    {
        _Language.Off();
    }
}
