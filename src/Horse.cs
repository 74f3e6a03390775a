/*
 * Switches a Spine skeleton between animations "1" and "2". Each animation event whose string form
 * is "end" starts the other animation, so the two play in turn.
 */
using UnityEngine;
using Spine;

public class Horse : MonoBehaviour
{
    SkeletonAnimation SpineAni;

    // Use this for initialization
    void Start () {
        SpineAni = GetComponent<SkeletonAnimation>();
        SpineAni.state.Event += Test;
    }
    void Idle()
    {
        SpineAni.AnimationName = "1";
    }

    void Eat()
    {
        SpineAni.AnimationName = "2";
    }
    void Test(Spine.AnimationState state, int index, Spine.Event args)
    {
        if (args.ToString() == "end")
        {
            if (state.ToString() == "1")
                Eat();
            else
                Idle();
        }
    }
}
