/*
 * Plays the lucky reward. LuckyOn fires one of three firecracker effects at random, shows the
 * lucky Spine animation with its sound for 1.3 seconds, adds 10 coins and resets the timer.
 * LuckyEffect fires only the firecracker. Each firecracker and this object need a SoundPlayer
 * component.
 */
using UnityEngine;

public class LuckyManager : MonoBehaviour
{

    private static LuckyManager instance = null;
    public static LuckyManager GetInstance()
    {
        if (!instance)
        {
            instance = FindObjectOfType(typeof(LuckyManager)) as LuckyManager;
            if (!instance)
            {
                Debug.LogError("Singleton Error");
                return null;
            }
        }
        return instance;
    }

    public ParticleSystem _Firecracker_1;
    public ParticleSystem _Firecracker_2;
    public ParticleSystem _Firecracker_3;

    ParticleSystem _SelectParticle;

    public SkeletonAnimation _LuckyAni;

    public void LuckyOn()
    {
        // 폭죽 총 3개가 랜덤으로 터짐

        FirecrackerOn();
        LuckyLabelOn();

        CoinManager.GetInstance().Add(10);

        // 타이머도 초기화
       
        TimeOverManager.GetInstance().ResetTimer();

        
    }

    public void LuckyEffect()
    {
        FirecrackerOn();
    }
    private void FirecrackerOn()
    {
        // The integer Random.Range excludes its upper bound, so Index is 0, 1 or 2 with equal
        // chance.
        int Index = Random.Range(0, 3);

        if(Index == 0)
        {
            // 첫번째꺼 필요한 사운드랑 생성
            Firecracker_1_Play();
        }
        else if(Index == 1)
        {
            // 두번째꺼 필요한 사운드랑 생성
            Firecracker_2_Play();
        }
        else
        {
            // 세번째꺼 필요한 사운드랑 생성
            Firecracker_3_Play();
        }
    }

    private void Firecracker_1_Play()
    {
        // Calling Stop and Clear before Play restarts the effect from nothing, even if an earlier
        // burst is still running.
        _Firecracker_1.Stop();
        _Firecracker_1.Clear();
        _Firecracker_1.Play();

        var _Sound = _Firecracker_1.GetComponent<SoundPlayer>();
        _Sound.Play();

    }

    private void Firecracker_2_Play()
    {
        _Firecracker_2.Stop();
        _Firecracker_2.Clear();
        _Firecracker_2.Play();

        var _Sound = _Firecracker_2.GetComponent<SoundPlayer>();
        _Sound.Play();
    }

    private void Firecracker_3_Play()
    {
        _Firecracker_3.Stop();
        _Firecracker_3.Clear();
        _Firecracker_3.Play();

        var _Sound = _Firecracker_3.GetComponent<SoundPlayer>();
        _Sound.Play();
    }

    private void LuckyLabelOn()
    {
        LuckSpineAniPlay();

        var _SoundPlayer = GetComponent<SoundPlayer>();
        _SoundPlayer.Play();

        
        // Invoke finds the method by name, so this string must stay equal to LuckLabelOff's name.
        Invoke("LuckLabelOff", 1.3f);
    }

    private void LuckLabelOff()
    {
        _LuckyAni.gameObject.SetActive(false);
    }

    private void LuckSpineAniPlay()
    {
        _LuckyAni.gameObject.SetActive(true);
        _LuckyAni.AnimationName = "animation";
        _LuckyAni.Reset();
    }
}
