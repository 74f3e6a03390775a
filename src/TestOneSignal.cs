/*
 * Opens a Google Analytics session in Start and closes it on quit, both only when googleAnalytics
 * is assigned. AnalyticsEvent passes its four values to LogEvent.
 */
using UnityEngine;

public class TestOneSignal : MonoBehaviour
{
	public GoogleAnalyticsV4 googleAnalytics;
    void Start()
    {
        if (googleAnalytics != null)
        {
            googleAnalytics.StartSession();
        }
    }

    public void AnalyticsEvent(string a,string b,string c,long d)
    {
        googleAnalytics.LogEvent(a,b,c,d);
    }

    void OnApplicationQuit()
    {
        if (googleAnalytics != null)
        {
            googleAnalytics.StopSession();
        }
    }
}
