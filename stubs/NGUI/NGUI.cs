// Stand-in for NGUI (the game's UI plug-in): widgets, labels, sprites, buttons and the inventory
// classes of the item examples, written from what the game calls. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	float fill = 1f;
	public string spriteName;
	public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0f, 1f); }
}

public class UIButton : MonoBehaviour
{
	/// <summary>
	/// A plain flag here; in NGUI it is a property following the button's collider and enabled
	/// state.
	/// </summary>
	public bool isEnabled = true;
	public Color hover;
	public Color pressed;
	public Color defaultColor;
}

public static class NGUITools
{
	// Both ends can come out.
	public static int RandomRange(int min, int max) => min >= max ? min : Random.Range(min, max + 1);
}

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Head, Hands, Feet, Trinket }
	public int id16;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvGameItem
{
	public enum Quality { Q0, Q1, Q2, Q3, Q4, Q5, Q6, Q7, Q8, Q9, Q10, Q11 }
	public int id;
	public InvBaseItem baseItem;
	public Quality quality = Quality.Q4;
	public int itemLevel = 1;
	public InvGameItem(int id, InvBaseItem baseItem) { this.id = id; this.baseItem = baseItem; }
}

// The item databases in the scene; an item is found by its id in any of them.
public class InvDatabase : MonoBehaviour
{
	static readonly List<InvDatabase> databases = new List<InvDatabase>();
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static List<InvDatabase> list => databases.Where(d => d != null).ToList();

	void OnEnable() { databases.Add(this); }
	void OnDisable() { databases.Remove(this); }

	public static InvBaseItem FindByID(int id) => list.SelectMany(d => d.items).FirstOrDefault(i => i.id16 == id);
}

// One item a slot; equipping an item replaces what that slot held.
public class InvEquipment : MonoBehaviour
{
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> slots = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public InvGameItem Equip(InvGameItem item)
	{
		slots.TryGetValue(item.baseItem.slot, out var previous);
		slots[item.baseItem.slot] = item;
		return previous;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot) => slots.TryGetValue(slot, out var item) ? item : null;
}
