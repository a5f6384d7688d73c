using UnityEngine;

/// <summary>
/// Example script showing how to equip a random item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	/// <summary>
	/// Connection to the inventory's player equipment component.
	/// </summary>

	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// The database holds an array of base items. Each base item stores information
		// about the item type, slot, minimum and maximum allowed item levels, and so on.
		// For the sake of this test just pick one of the first database's items.

		InvDatabase db = InvDatabase.list[0];
		var items = db.items;
		// Random.Range(0, 0) returns 0, and indexing an empty list would throw, so stop here.
		if (items.Count == 0) return;
		int maxQuality = 12;
		// Integer Random.Range excludes its maximum, so with 10 items the index runs from 0 to 9.
		// The same index is also passed to InvGameItem below as the item ID.
		int index = Random.Range(0, items.Count);
		var baseItem = items[index];

		// Create the new item that has a random quality and level
		InvGameItem item = new InvGameItem(index, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		// Equip the item
		equipment.Equip(item);
	}
}
