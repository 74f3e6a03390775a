/*
 * Lazily creates one shared audio object on the first call(): a GameObject named AudioManager that
 * holds an AudioSource and this component, all kept in statics. Clips are appended with
 * addAudioClip, and BGMPlay plays one of the first three at random.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    static AudioManager AudioObject = null;

    static AudioSource mSource;
    static GameObject Container;
    static List<AudioClip> ClipList;

    public static AudioManager call()
    {
        if (AudioObject == null)
        {
            ClipList = new List<AudioClip>();

            Container = new GameObject();
            Container.name = "AudioManager";

            mSource = Container.AddComponent<AudioSource>();

            AudioObject = Container.AddComponent<AudioManager>();
        }

        return AudioObject;
    }

    public void addAudioClip(AudioClip audio)
    {
        ClipList.Add(audio);
    }

    void play()
    {
        mSource.Play();
    }

    void setAudioClip(int index)
    {
        mSource.clip = ClipList[index];
    }

    public void BGMPlay()
    {
        // 무지개빛 하늘 BGM중 3곡을 랜덤으로 연주함
        setAudioClip(Random.Range(0, 3));
        // Random.Range with int arguments never returns the upper bound 3, so the pick is 0, 1 or
        // 2. At least three clips must have been added through addAudioClip first.
        play();
    }
}
