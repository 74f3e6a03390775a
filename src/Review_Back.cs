/*
 * Back key closes the review window via ReviewWindowOff.
 */
using UnityEngine;

public class Review_Back : Android_Back
{
    public Review _review;

    override public void Escape()
    {
        _review.ReviewWindowOff();
    }
}
