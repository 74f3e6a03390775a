/*
 * Back key closes the sell popup. While shown it latches Sell_Back, and it re-arms Sell_Back half
 * a second after hiding so one held press does not close both.
 */
using UnityEngine;

public class Popup_Back : Android_Back
{
    public SellWindow _Window;
    public Sell_Back _Sell;

    void OnEnable()
    {
        _Sell.Trigger = true;
    }

    override protected void OnDisable()
    {
        base.OnDisable();
        Invoke("InputOn", 0.5f);
    }

    void InputOn()
    {
        _Sell.Trigger = false;
    }

    override public void Escape()
    {
        _Window.PopupOff();
    }
}
