/*
 * Stop sets the stop animation trigger and resets this object's tag to Untagged.
 */
using UnityEngine;

public class WaterCannon : MonoBehaviour {

    public Animator _Ani;

    public void Stop()
    {
        _Ani.SetTrigger("Stop_Trigger");
        this.tag = "Untagged";
    }
}
