/*
 * When an analytics component is assigned, starts its session and logs one fixed test event with
 * value 5.
 */
using UnityEngine;

public class TestButton : MonoBehaviour {

    public GoogleAnalyticsV4 _analyticsV4;

    void Start()
    {
        if (_analyticsV4 != null)
        {
            _analyticsV4.StartSession();

            _analyticsV4.LogEvent("test1111", "test2222", "test3333", 5);
        }
    }
}
