using UnityEngine;

/// <summary>
/// Example script that links the item slot up to the ItemEquipment's Equipment: it can pick up, swap, and delete items.
/// This script should be placed on every slot that you see in the inventory.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// Reference to the hero's inventory.
	/// </summary>

	public InvEquipment equipment;

	/// <summary>
	/// What slot is this bound to?
	/// </summary>

	public InvBaseItem.Slot slot;

	/// <summary>
	/// Get the observed item -- the item that's currently in the equipment slot.
	/// </summary>

	protected override InvGameItem observedItem
	{
		get
		{
			return equipment != null ? equipment.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Get or set the item that's shown in the slot.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		return equipment != null ? equipment.Replace(slot, item) : item;
	}
}
