/*
 * Downloads a friend's profile picture and hands it to the ranking UI. A scene-wide lookup gives
 * callers the single instance, GetPhoto starts a coroutine per request, and the coroutine waits
 * for the download to finish. It then wraps the whole texture in a centre-pivot Sprite and passes
 * it to Rank.SetPhoto under the given id.
 */
using UnityEngine;
using System.Collections;

public class FacebookFriendPhotoCall : MonoBehaviour
{
    static FacebookFriendPhotoCall instance;

    /// <summary>
    /// Finds the component in the scene on first use and caches it. If none exists, it logs an
    /// error and returns null.
    /// </summary>
    public static FacebookFriendPhotoCall GetInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<FacebookFriendPhotoCall>();
            if (instance == null)
            {
                Debug.LogError("Singleton Error");
            }
        }

        return instance;
    }

    public void GetPhoto(string id, string url)
    {
        this.StartCoroutine(this.SetPhotoTest(id, url));
    }

    IEnumerator SetPhotoTest(string id, string url)
    {
        WWW www = new WWW(url);
        yield return www;
        // The sprite covers the full downloaded texture and uses a centre pivot (0.5, 0.5).
        Rank.GetInstance().SetPhoto(id, Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f)));
    }
}
