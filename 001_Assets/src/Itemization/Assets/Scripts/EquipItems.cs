using UnityEngine;

/// <summary>
/// Example script showing how to assign items to the equipment component.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// Array of item IDs to equip.
	/// </summary>

	public int[] itemIDs;

	/// <summary>
	/// Equips each listed ID with a random quality and level, adding InvEquipment if it is missing,
	/// then removes this component so it runs only once.
	/// </summary>
	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equipment = GetComponent<InvEquipment>();
			if (equipment == null) equipment = gameObject.AddComponent<InvEquipment>();
			// Integer Random.Range excludes its maximum, so quality is cast from values 0 to 11.
			int maxQuality = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(id);

				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(id, baseItem);
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					equipment.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		Destroy(this);
	}
}
