/*
 * Gives scene-wide access to a break sound played through a SoundPlayer on the same GameObject.
 * GetInstance finds the object lazily, and Start must run before BreakSoundPlay.
 */
using UnityEngine;

public class StickBreakSound : MonoBehaviour {

    private static StickBreakSound instance;

    public static StickBreakSound GetInstance()
    {
        // Unity's bool check also treats a destroyed instance as missing, so the scene is searched
        // again. If no instance is found, the error is logged and null is returned.
        if(!instance)
        {
            instance = FindObjectOfType(typeof(StickBreakSound)) as StickBreakSound;
            if (!instance)
                Debug.LogError("Singleton Error");
        }

        return instance;
    }

    SoundPlayer _Sound;
    
    void Start()
    {
        _Sound = GetComponent<SoundPlayer>();
    }

    public void BreakSoundPlay()
    {
        _Sound.Play();
    }
}
