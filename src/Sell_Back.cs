/*
 * Back key closes the sell window through SellWindowOff.
 */
using UnityEngine;

public class Sell_Back : Android_Back
{
    public SellWindow _Sell;

    override public void Escape()
    {
        _Sell.SellWindowOff();
    }
}
