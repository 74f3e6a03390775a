/*
 * Makes its GameObject blink. Loop_1 hides it and schedules Loop_2 after _Speed seconds, and
 * Loop_2 shows it and schedules Loop_1 again.
 */
using UnityEngine;

public class BG4_Star : MonoBehaviour {
    public float _Speed;

    void Start()
    {
        Loop_1();
    }

    void Loop_1()
    {
        gameObject.SetActive(false);
        Invoke("Loop_2", _Speed);
    }

    void Loop_2()
    {
        gameObject.SetActive(true);
        Invoke("Loop_1", _Speed);
    }
}
