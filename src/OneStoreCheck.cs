/*
 * Scene singleton that holds the _OneStoreCheck flag, which Syverio_AdsManager reads to restrict
 * interstitial loads to InMobi; Awake keeps it across scene loads, and GetInstance finds and
 * caches it.
 */
using UnityEngine;

public class OneStoreCheck : MonoBehaviour
{
    // 샘플이 싱글톤
    public bool _OneStoreCheck;

    private static OneStoreCheck instance;

    public static OneStoreCheck GetInstance()
    {
        if (!instance)
        {
            instance = FindObjectOfType(typeof(OneStoreCheck)) as OneStoreCheck;
            if (!instance)
            {
                Debug.LogError("Singleton Error");
                return null;
            }
        }
        return instance;
    }

    private void Awake()
    {
        DontDestroyOnLoad(this);
    }
}
