/*
 * Runs the options panel as a singleton. It toggles the BGM and Effect sound layers in
 * SoundManager, whose states come back as strings read with bool.Parse, and keeps the toggle
 * sprites in step. It also switches all its buttons on or off together and opens a store page
 * chosen by the store flag. Awake caches the instance before deactivating the parent, so
 * GetInstance keeps returning it while the panel is hidden.
 */
using UnityEngine;

public class option : MonoBehaviour {

    public GameObject BGMButton;
    public GameObject EffectButton;
    public GameObject LanguageButton;
    public GameObject ExitButton;

    private static option instance;

    public static option GetInstance()
    {
        if (!instance)
        {
            instance = FindObjectOfType(typeof(option)) as option;
            if (!instance)
            {
                Debug.LogError("Singleton Error");
            }
        }
        return instance;
    }

    void Awake()
    {
        GetInstance();
        transform.parent.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        ReSetButton();
    }

    /// <summary>
    /// Finds the sprites by child path ("BGMButton/BGM", "EffectButton/Effect") rather than through
    /// the fields, so renaming those children breaks this lookup.
    /// </summary>
    void ReSetButton()
    {
        if (bool.Parse(SoundManager.GetInstance().GetLayerActive("BGM")))
        {
            transform.FindChild("BGMButton").FindChild("BGM").GetComponent<UISprite>().spriteName = "sound_on";
        }
        else
        {
            transform.FindChild("BGMButton").FindChild("BGM").GetComponent<UISprite>().spriteName = "sound_off";
        }

        if (bool.Parse(SoundManager.GetInstance().GetLayerActive("Effect")))
        {
            transform.FindChild("EffectButton").FindChild("Effect").GetComponent<UISprite>().spriteName = "music_on";
        }
        else
        {
            transform.FindChild("EffectButton").FindChild("Effect").GetComponent<UISprite>().spriteName = "music_off";
        }
    }

    /// <summary>
    /// The sprite is set to show the new state, then SoundManager gets the inverse of the state
    /// read here.
    /// </summary>
    public void PushBGMButton()
    {
        bool trigger = bool.Parse(SoundManager.GetInstance().GetLayerActive("BGM"));

        if (trigger)
        {
            BGMButton.GetComponent<UISprite>().spriteName = "sound_off";
        }
        else
        {
            BGMButton.GetComponent<UISprite>().spriteName = "sound_on";
        }

        SoundManager.GetInstance().SetLayerActive("BGM", !trigger);
    }
    /// <summary>
    /// Same flip as PushBGMButton, for the Effect layer and its music sprites.
    /// </summary>
    public void PushEffectButton()
    {
        bool trigger = bool.Parse(SoundManager.GetInstance().GetLayerActive("Effect"));

        if (trigger)
        {
            EffectButton.GetComponent<UISprite>().spriteName = "music_off";
        }
        else
        {
            EffectButton.GetComponent<UISprite>().spriteName = "music_on";
        }

        SoundManager.GetInstance().SetLayerActive("Effect", !trigger);
    }

    public string GetBGMSpriteName()
    {
        return BGMButton.GetComponent<UISprite>().spriteName;
    }

    public string GetEffectSpriteName()
    {
        return EffectButton.GetComponent<UISprite>().spriteName;
    }

    /// <summary>
    /// BGM and Effect buttons are reached through their parents, so those fields hold the sprite
    /// child of each button.
    /// </summary>
    public void InputOn()
    {
        BGMButton.transform.parent.GetComponent<UIButton>().enabled = true;
        EffectButton.transform.parent.GetComponent<UIButton>().enabled = true;
        LanguageButton.GetComponent<UIButton>().enabled = true;
        ExitButton.GetComponent<UIButton>().enabled = true;
    }

    public void InputOff()
    {
        BGMButton.transform.parent.GetComponent<UIButton>().enabled = false;
        EffectButton.transform.parent.GetComponent<UIButton>().enabled = false;
        LanguageButton.GetComponent<UIButton>().enabled = false;
        ExitButton.GetComponent<UIButton>().enabled = false;
    }

    /// <summary>
    /// The store flag picks which store page opens.
    /// </summary>
    public void LinkOpen()
    {
        if (OneStoreCheck.GetInstance()._OneStoreCheck)
        {
            Application.OpenURL("http://onesto.re/0000707396");
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorvofen.fantastickhero");
        }
    }
}
