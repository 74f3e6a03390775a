/*
 * Quake sets the quakeTrigger bool on the main camera's Animator, which Awake caches; nothing here
 * sets it back to false.
 */
using UnityEngine;

public class Meteor : MonoBehaviour {

    private Animator _QuakeAni;

    public enemy_fly _Enemy;

    private void Awake()
    {
        _QuakeAni = Camera.main.GetComponent<Animator>();
    }

    public void Quake()
    {
        _QuakeAni.SetBool("quakeTrigger", true);
    }
}
