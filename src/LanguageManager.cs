/*
 * Loads one language's word file and images, chosen from a saved preference or the system
 * language, and serves text and assets by tag. Awake keeps the object across scenes and calls
 * SetLanguage. SetLanguage picks the CountryList entry, splits its text asset into lines and saves
 * the choice, and GetWord and GetObject then read from that entry.
 */
using System;
using UnityEngine;

/// <summary>
/// Pairs a tag with an asset for GetObject lookups.
/// </summary>
[Serializable]
public class ImageWord
{
    public string Tag;
    public UnityEngine.Object ImageObject;    
}

public class LanguageManager : MonoBehaviour
{
    public Country[] CountryList;

    private SystemLanguage  DefaultCountry;
    private int             DefaultCountryIndex;
   
    private string[]        TXTData;

    private static LanguageManager instance = null;
    public static LanguageManager GetInstance()
    {
        if (!instance)
        {
            instance = FindObjectOfType(typeof(LanguageManager)) as LanguageManager;
            if (!instance)
            {
                Debug.LogError("Singleton Error");
            }
        }
        return instance;
    }

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);

        string LangName = PlayerPrefs.GetString("Language");

        // An unset preference reads as an empty string, so the first run uses the device language.
        if (LangName == string.Empty)
            SetLanguage(Application.systemLanguage);
        else
            SetLanguage(StringToSystemLanguage(LangName));
    }

    private SystemLanguage StringToSystemLanguage(string name)
    {
        // Enum.Parse throws if the saved name is not a SystemLanguage member.
        return (SystemLanguage)Enum.Parse(typeof(SystemLanguage), name);
    }
    private int FindIndex(SystemLanguage CountryName)
    {
        for (int i = 0; i < CountryList.Length; i++)
        {
            if (CountryList[i].CountryLanguage == CountryName)
                return i;
        }

        Debug.Log("NotFind CountryIndex");
        return -1;
    }

    public void SetLanguage(SystemLanguage Language)
    {
        DefaultCountryIndex = FindIndex(Language);

        // An unlisted language falls back to the first entry, so CountryList must not be empty.
        // That entry's language is the one that gets saved.
        if (DefaultCountryIndex == -1)
        {
            DefaultCountry = CountryList[0].CountryLanguage;
            DefaultCountryIndex = 0;
        }
        else
        {
            DefaultCountry = Language;            
        }

        var TextAsset = CountryList[DefaultCountryIndex].TXTFile;

        // A null text asset leaves TXTData null, so GetWord then returns null for every tag.
        TXTData = TextAsset == null ? null : TextAsset.ToString().Split('\n');

        PlayerPrefs.SetString("Language", DefaultCountry.ToString());
    }

    public void SetLanguage(string LanguageName)
    {
        SetLanguage(StringToSystemLanguage(LanguageName));
    }

    public SystemLanguage GetLanguage()
    {
        return DefaultCountry;
    }

    public string GetWord(string tag)
    {
        if(TXTData == null)
            return null;

        for(int i = 0 ; i < TXTData.Length ; ++i)
        {
            // The line "#JACK Jack" matches the tag "#JACK" and yields "Jack". The required space
            // keeps "#JA" from matching it. The first match wins, and "<nl>" becomes a line break.
            if (TXTData[i].StartsWith(tag + " "))
            {                
                return TXTData[i].Substring(tag.Length + 1).Replace("<nl>","\r\n");
            }
        }

        return null;
    }

    public T GetObject<T>(string tag) where T : class
    {
        if (CountryList[DefaultCountryIndex].ImageList == null)
            return null;

        for(int i = 0 ; i < CountryList[DefaultCountryIndex].ImageList.Count ;++i)
        {
            if (CountryList[DefaultCountryIndex].ImageList[i].Tag == tag)
            {
                return CountryList[DefaultCountryIndex].ImageList[i].ImageObject as T;
            }
        }

        return null;
    }
}
