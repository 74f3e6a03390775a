/*
 * In Awake, sets the attached UISprite's sprite name to the word looked up for _Tag.
 */
using UnityEngine;

public class MultilingualUISprite : MonoBehaviour
{
    public string _Tag;

    private UISprite _Sprite;
    
    void Awake()
    {
        _Sprite = GetComponent<UISprite>();
        _Sprite.spriteName = LanguageManager.GetInstance().GetWord(_Tag);
    }
}
