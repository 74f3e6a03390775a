/*
 * Switches the water animation by stage. SetColor fires a trigger named from the one-based stage,
 * so index 0 fires Stage1_Trigger.
 */
using UnityEngine;

public class WaterColor : MonoBehaviour {

    Animator _Ani;

     void Awake()
    {
        _Ani = GetComponent<Animator>();
    }

    public void SetColor(int stageIndex)
    {
        _Ani.SetTrigger("Stage" + (stageIndex + 1).ToString() + "_Trigger");
    }
}
