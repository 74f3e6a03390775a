/*
 * Pairs a second set of sound toggles with the options panel. Each press is forwarded to the
 * option singleton, and its own sprites are redrawn from SoundManager, on enable and after every
 * press.
 */
using UnityEngine;

public class option_sub : MonoBehaviour {

    public GameObject BGMButton;
    public GameObject EffectButton;

    void OnEnable()
    {
        SetButton();
    }

    public void PushBGM()
    {
        option.GetInstance().PushBGMButton();
        SetButton();
    }

    public void PushEffect()
    {
        option.GetInstance().PushEffectButton();
        SetButton();
    }
    
    void SetButton()
    {
        BGMButton.GetComponent<UISprite>().spriteName = bool.Parse(SoundManager.GetInstance().GetLayerActive("BGM")) == false ? "sound_off" : "sound_on";
        EffectButton.GetComponent<UISprite>().spriteName = bool.Parse(SoundManager.GetInstance().GetLayerActive("Effect")) == false ? "music_off" : "music_on";
    }
}
