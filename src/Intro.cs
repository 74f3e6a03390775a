/*
 * Loads the Game scene in the background while an animated intro plays, and holds the switch until
 * GameCall releases it. Animator triggers step the intro: Start_Trigger once loading is nearly
 * done, then Next_Trigger, then Game_Trigger.
 */
using UnityEngine;
using System.Collections;

public class Intro : MonoBehaviour
{

    public GameObject intro1;
    public GameObject Effect;

    private AsyncOperation mAsync;


    // Use this for initialization
    void Start()
    {
        StartCoroutine(SceneLoad());
    }

    void Loadcomplete()
    {
        Invoke("Load", 0.5f);
    }

    void Load()
    {
        Effect.SetActive(true);
        GetComponent<Animator>().SetBool("Start_Trigger", true);
    }

    void StartEnd()
    {
        transform.localPosition = transform.localPosition + Vector3.back * 2;
        transform.GetChild(0).gameObject.SetActive(false);
        Invoke("Next", 3f);
    }

    void Update()
    {
        // While intro1 is active, a press skips to the Next step; otherwise it goes straight to
        // the game trigger.
        if (Input.GetKey(KeyCode.Mouse0))
        {
            if (intro1.activeSelf)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -3);
                Next();
            }
            else
            {
                GameStart();
            }
        }
    }

    void Next()
    {
        GetComponent<Animator>().SetBool("Next_Trigger", true);
    }

    void Change()
    {
        Effect.SetActive(false);
        intro1.SetActive(false);
        GameStart();
    }

    void GameStart()
    {
        GetComponent<Animator>().SetBool("Game_Trigger", true);
        // Cancels any pending Load or Next invoke, so a delayed step cannot fire after the game
        // trigger.
        CancelInvoke();
    }

    IEnumerator SceneLoad()
    {
        mAsync = Application.LoadLevelAsync("Game");
        // While activation is held back, async progress stops at 0.9, so the loop below waits for
        // 0.9 and not for 1.
        mAsync.allowSceneActivation = false;

        while (mAsync.progress < 0.9f)
        {
            yield return null;
        }

        Loadcomplete();
        yield return mAsync;
    }

    void GameCall()
    {
        // Records firstScene in the shared SceneManager before the scene is allowed to switch.
        SceneManager.SManager.setStartState();
        mAsync.allowSceneActivation = true;
    }
}
