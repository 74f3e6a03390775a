// Stand-in for NGUI (the UI plug-in): widgets hold what the game sets and reads; the inventory example
// classes (InvDatabase, InvBaseItem, InvGameItem, InvEquipment) equip, get and replace items by slot for real,
// and an item slot shows its item and swaps it with the one held in hand.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int height = 100;
    public float alpha { get { return color.a; } set { color.a = value; } }
    public void MakePixelPerfect() { }
}
public class UILabel : UIWidget { public string text = ""; }
public class UIBasicSprite : UIWidget { public float fillAmount = 1; }
public class UISprite : UIBasicSprite { public string spriteName = ""; }
public class UITexture : UIBasicSprite { public Texture mainTexture; }
public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}
public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
    public float alpha = 1;
    public int depth;
}
public class UIScrollView : MonoBehaviour
{
    public UIPanel panel { get { return GetComponent<UIPanel>(); } }
    public void ResetPosition() { }
    public void MoveRelative(Vector3 d) { transform.localPosition += d; }
}
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200;
    public void Reposition()
    {
        int i = 0;
        foreach (Transform t in transform) if (t.gameObject.activeSelf) t.localPosition = new Vector3(cellWidth * i++, 0, 0);
    }
}
public class UICenterOnChild : MonoBehaviour { }
public class UIInput : MonoBehaviour { public string value = ""; }

public static class NGUITools
{
    public static int RandomRange(int min, int max) { return min == max ? min : Random.Range(min, max + 1); }
    public static void DestroyChildren(this Transform t)
    {
        foreach (Transform c in t) Object.Destroy(c.gameObject);
    }
}

/// <summary>Shows the observed item's name on its label; a click swaps the item held in hand with the slot's.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
    public UILabel label;
    static InvGameItem held;
    protected abstract InvGameItem observedItem { get; }
    protected abstract InvGameItem Replace(InvGameItem item);
    protected void OnClick() { held = Replace(held); }
    void Update()
    {
        InvGameItem item = observedItem;
        if (label != null) label.text = item == null ? "" : item.baseItem.name;
    }
}

public class InvBaseItem
{
    public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }
    public int id16;
    public string name;
    public Slot slot;
    public int minItemLevel = 1, maxItemLevel = 50;
}

public class InvGameItem
{
    public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Magical, Legendary }
    public Quality quality = Quality.Sturdy;
    public int itemLevel = 1;
    readonly int id;
    public InvBaseItem baseItem { get; private set; }
    public InvGameItem(int id, InvBaseItem bi) { this.id = id; baseItem = bi; }
}

public class InvDatabase : MonoBehaviour
{
    public static readonly List<InvDatabase> list = new List<InvDatabase>();
    public List<InvBaseItem> items = new List<InvBaseItem>();
    public int databaseID;
    void Awake() { list.Add(this); }
    void OnDestroy() { list.Remove(this); }
    /// <summary>IDs hold the database in their upper 16 bits and the item in the lower ones.</summary>
    public static InvBaseItem FindByID(int id)
    {
        foreach (InvDatabase db in list)
            if (db.databaseID == (id >> 16)) return db.items.Find(i => i.id16 == (id & 0xFFFF));
        return null;
    }
}

public class InvEquipment : MonoBehaviour
{
    readonly Dictionary<InvBaseItem.Slot, InvGameItem> items = new Dictionary<InvBaseItem.Slot, InvGameItem>();
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        InvGameItem prev = GetItem(slot);
        if (item == null) items.Remove(slot); else items[slot] = item;
        return prev;
    }
    public InvGameItem Equip(InvGameItem item) { return item == null ? null : Replace(item.baseItem.slot, item); }
    public InvGameItem GetItem(InvBaseItem.Slot slot) { InvGameItem i; return items.TryGetValue(slot, out i) ? i : null; }
}
