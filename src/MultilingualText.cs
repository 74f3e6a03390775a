/*
 * In Awake, sets the attached UILabel's text to the word LanguageManager returns for _Tag, unless
 * _Tag is empty.
 */
using UnityEngine;

public class MultilingualText : MonoBehaviour
{
    public string _Tag;

    private UILabel _Label;


    void Awake()
    {
        if (_Tag != string.Empty)
        {
            _Label = GetComponent<UILabel>();
            _Label.text = LanguageManager.GetInstance().GetWord(_Tag);
        }
    }
}
