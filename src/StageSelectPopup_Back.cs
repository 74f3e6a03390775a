/*
 * Back key closes the stage select popup. While shown it latches StageSelect_Back, and it re-arms
 * StageSelect_Back half a second after hiding.
 */
using UnityEngine;

public class StageSelectPopup_Back : Android_Back
{
    public StageSelect _StageSelect;
    public StageSelect_Back _Stage;

    void OnEnable()
    {
        _Stage.Trigger = true;
    }

    override protected void OnDisable()
    {
        base.OnDisable();
        Invoke("InputOn", 0.5f);
    }

    void InputOn()
    {
        _Stage.Trigger = false;
    }

    override public void Escape()
    {
        _StageSelect.SelectPopupOff();
    }
}
