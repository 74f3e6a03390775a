/*
 * On Awake, starts the test coroutine, which requests a time host through WWW, waits for
 * completion and logs the response text.
 */
using UnityEngine;
using System.Collections;

public class TimeManager : MonoBehaviour {

        void Awake()
        {

            StartCoroutine("test");
        }

        IEnumerator test()
        {
            WWW www = new WWW("time.windows.com");
            yield return www;

            Debug.Log(www.text);

            

        }

}
