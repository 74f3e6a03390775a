/*
 * Back key closes the promotion UI by calling its Close method.
 */
using UnityEngine;

public class Promotion_Back : Android_Back
{
    public PromotionUI _Promotion;

    override public void Escape()
    {
        _Promotion.Close();
    }
}
