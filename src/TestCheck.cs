/*
 * When the clock reads earlier than the hard-coded cutoff, logs "Time UP" and loads the Logo scene
 * two seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestCheck : MonoBehaviour {

    void Start()
    {
        if (System.DateTime.Now < new System.DateTime(2016, 11, 30))
        {
            Debug.Log("Time UP");
            Invoke("Load", 2.0f);
        }
    }

    void Load()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Logo");
    }
}
