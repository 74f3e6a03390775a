/*
 * Shoot fires the shoot trigger on the Animator assigned in the inspector.
 */
using UnityEngine;

public class FireMonster : MonoBehaviour {

    public Animator _Ani;

    public void Shoot()
    {
        _Ani.SetTrigger("Shoot_Trigger");
    }

}
