/*
 * Shows the player's chosen character as a standing sprite. Each time the object is enabled, it
 * reads the saved character index, maps it to a sprite name and resizes the sprite to fit.
 */
using UnityEngine;

public class CharacterSprite : MonoBehaviour
{
    void OnEnable()
    {
        this.reSet();
    }

    /// <summary>
    /// Runs on every enable, so a character chosen elsewhere shows up the next time this object
    /// becomes active.
    /// </summary>
    public void reSet()
    {
        UISprite tThisSprite = this.GetComponent<UISprite>();

        string tName = Syverio_DataManager.Shard.Load_Data("Character");
        // With no saved "Character" value, index 0 ("Jack_stand_1") is shown. A saved value that
        // is not an integer makes int.Parse throw.
        if (tName != null)
        {
            tThisSprite.spriteName = this.getName(int.Parse(tName));
        }
        else
        {
            tThisSprite.spriteName = this.getName(0);
        }

        // Resizes the widget to the new sprite's own pixel size, since the stand sprites may
        // differ in size.
        tThisSprite.MakePixelPerfect();
    }

    /// <summary>
    /// Maps indexes 0 to 10 to stand-sprite names. Any other index gives null, which leaves the
    /// UISprite without a named sprite.
    /// </summary>
    private string getName(int index)
    {
        if (index == 0)
            return "Jack_stand_1";
        else if (index == 1)
            return "Wizard_stand_1";
        else if (index == 2)
            return "Hook_stand_1";
        else if (index == 3)
            return "Boaz_stand_1";
        else if (index == 4)
            return "Aladin_stand_1";
        else if (index == 5)
            return "Heath_stand_1";
        else if (index == 6)
            return "Tolphine_stand_1";
        else if (index == 7)
            return "Santa_stand_1";
        else if (index == 8)
            return "Tina_stand_1";
        else if (index == 9)
            return "ChunYang_stand_1";
        else if (index == 10)
            return "Robo_stand_1";
        else
            return null;
    }

}
