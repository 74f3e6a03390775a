/*
 * Car used by Santa's skill. It hides itself in Awake, Go_Start shows it 3 units left of its
 * stored spot and drives it back there, and Go_End drives it 6 more units right, runs the callback
 * and hides it again.
 */
using UnityEngine;

public class SantaCar : MonoBehaviour
{
    CMoveTo _Move;
    Vector3 _StartPosition;
    private SoundPlayer _Sound;
    
    void Awake()
	{
        _Sound = GetComponent<SoundPlayer>();
        _StartPosition = transform.localPosition;
        _Move = GetComponent<CMoveTo>();

        gameObject.SetActive(false);
    }


    public void Go_Start(CAtion.ation move)
    {
        gameObject.SetActive(true);
        _Sound.Play();
        transform.localPosition = _StartPosition + Vector3.left * 3f;
        _Move.speed = 3f;
        _Move.setting(Vector3.right * 3f );
        // clear drops callbacks from an earlier use, so only move runs on arrival.
        _Move.clear();
        _Move.addAtion(move);
        _Move.run();
    }

    public void Go_End(CAtion.ation end)
    {
        if(gameObject.activeSelf == true)
        {
            _Move.speed = 10f;
            _Move.setting(Vector3.right * 6f);
            _Move.addAtion(() =>
            {
                end();
                Go_End_Event();

            });
            _Move.run();
        }
    }

    void Go_End_Event()
    {
        gameObject.SetActive(false);
    }

}
