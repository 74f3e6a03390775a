/*
 * Fills the in-game gauge with the current player character's localized name and face sprite, both
 * chosen in Awake from the character object's name. The two lookups map the same eleven names in
 * the same order, so a character added to one must also be added to the other.
 */
using UnityEngine;

public class InGameGage : MonoBehaviour
{
    public UILabel Name;
    public UISprite Face;

    private void Awake()
    {
        // Unity gives instantiated copies a "(Clone)" suffix, so every comparison below includes
        // it.
        Name.text = GetName(GameManager.GetInstance().PC.name);
        Face.spriteName = GetFace(GameManager.GetInstance().PC.name);
    }
    /// <summary>
    /// Maps a character object name to its language tag and returns the translated word. For
    /// example, "Flora(Clone)" gives GetWord("#FLORA"), and unknown names give null.
    /// </summary>
    private string GetName(string PlayName)
    {
        if (PlayName == "Jack(Clone)")
            return LanguageManager.GetInstance().GetWord("#JACK");
        if (PlayName == "Flora(Clone)")
            return LanguageManager.GetInstance().GetWord("#FLORA");
        if (PlayName == "Hook(Clone)")
            return LanguageManager.GetInstance().GetWord("#HOOK");
        if (PlayName == "Skull(Clone)")
            return LanguageManager.GetInstance().GetWord("#SKULL");
        if (PlayName == "Baba(Clone)")
            return LanguageManager.GetInstance().GetWord("#BABA");
        if (PlayName == "Heath(Clone)")
            return LanguageManager.GetInstance().GetWord("#HEATH");
        if (PlayName == "Tolphine(Clone)")
            return LanguageManager.GetInstance().GetWord("#TOLPHINE");
        if (PlayName == "Santa(Clone)")
            return LanguageManager.GetInstance().GetWord("#SANTA");
        if (PlayName == "Tina(Clone)")
            return LanguageManager.GetInstance().GetWord("#TINA");
        if (PlayName == "ChunYang(Clone)")
            return LanguageManager.GetInstance().GetWord("#CHUNYANG");
        if (PlayName == "Robo(Clone)")
            return LanguageManager.GetInstance().GetWord("#ROBO");
        return null;
    }
    /// <summary>
    /// Returns sprite names "1" to "11" in the same order as GetName. For example, "Flora(Clone)"
    /// gives "2", and unknown names give null.
    /// </summary>
    private string GetFace(string PlayName)
    {
        if (PlayName == "Jack(Clone)")
            return "1";
        if (PlayName == "Flora(Clone)")
            return "2";
        if (PlayName == "Hook(Clone)")
            return "3";
        if (PlayName == "Skull(Clone)")
            return "4";
        if (PlayName == "Baba(Clone)")
            return "5";
        if (PlayName == "Heath(Clone)")
            return "6";
        if (PlayName == "Tolphine(Clone)")
            return "7";
        if (PlayName == "Santa(Clone)")
            return "8";
        if (PlayName == "Tina(Clone)")
            return "9";
        if (PlayName == "ChunYang(Clone)")
            return "10";
        if (PlayName == "Robo(Clone)")
            return "11";
        return null;
    }
}
