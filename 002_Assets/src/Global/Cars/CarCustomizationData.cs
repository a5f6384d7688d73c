/*
 * Lets a player preview, buy and equip paint, rims and body parts for one car, and restores those
 * choices from per-car ObscuredPrefs keys when the object is enabled. Every saved key is CarName
 * followed by a suffix, so each car keeps its own set; the shared ModPoints balance pays for
 * purchases. The Show methods only change what is visible, Purchase methods check and spend
 * ModPoints and then select the part, and Apply methods save a chosen index and refresh the
 * matching menu. OnEnable rebuilds the car either from the saved keys or, for enemy cars, from
 * random picks, and both paths show parts by switching child GameObjects on and off.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class CarCustomizationData : MonoBehaviour
{
	/// <summary>
	/// Prefix for every saved key of this car; for example, if it were "Alpha", the rim choice is
	/// stored under "AlphaRimIndex" and an unlocked second hood under "AlphaHood1".
	/// </summary>
	public string CarName;

	public string DisplayName;

	public int CarIndex;

	/// <summary>
	/// Looked up by scene name outside gameplay and used after each purchase to refresh the shown
	/// credits.
	/// </summary>
	public GameObject creditManager;

	/// <summary>
	/// Palette shared by body and rims; the saved body and rim paint values are indices into this
	/// array, not colours.
	/// </summary>
	[Header("Colors Settings")]
	public Color[] Colors;

	public int BodyColorIndex;

	/// <summary>
	/// Paint index used when no body paint has been saved; the constructor sets it to 20, so Colors
	/// needs at least 21 entries unless the Inspector overrides it.
	/// </summary>
	public int StockColorIndex;

	public int RimColorIndex;

	public bool isRimMatte;

	/// <summary>
	/// Colour and gloss are written to this Material itself, so every renderer that shares it
	/// changes too.
	/// </summary>
	public Material BodyMaterial;

	public bool isBodyMatte;

	/// <summary>
	/// The four rim arrays are walked with FL_Rims.Length as the bound, so FR_Rims, BL_Rims and
	/// BR_Rims must be at least as long and list the same rim design at each index.
	/// </summary>
	[Header("Rims Settings")]
	public GameObject[] FL_Rims;

	public GameObject[] FR_Rims;

	public GameObject[] BL_Rims;

	public GameObject[] BR_Rims;

	/// <summary>
	/// One material per rim design, indexed like the rim arrays; only the selected rim's material
	/// is tinted.
	/// </summary>
	public Material[] RimMaterials;

	public int SelectedRim;

	public GameObject RimModsMenu;

	[Header("Hood Settings")]
	public bool HaveHood;

	public GameObject[] Hoods;

	public int SelectedHood;

	public GameObject HoodModsMenu;

	[Header("Headlight Settings")]
	public bool HaveHeadlight;

	public GameObject[] Headlights;

	public int SelectedHeadlight;

	public GameObject HeadlightModsMenu;

	[Header("RoofScoop Settings")]
	public bool HaveRoofScoop;

	public GameObject[] Scoops;

	public int SelectedScoop;

	public GameObject ScoopModsMenu;

	private int TotalMoney;

	/// <summary>
	/// Holds the balance read at the start of a purchase; the saved "ModPoints" value stays the
	/// real balance.
	/// </summary>
	private int ModPoints;

	private int TotalGold;

	[Header("Spoilers Settings")]
	public bool HaveSpoiler;

	public GameObject[] Spoilers;

	public int SelectedSpoiler;

	public GameObject SpoilerModsMenu;

	[Header("Roof Spoiler Settings")]
	public bool HasRSpoiler;

	public GameObject[] RSpoilers;

	public int SelectedRSpoiler;

	public GameObject RSpoilerModsMenu;

	[Header("Body Kits Settings")]
	public int SelectedBodyKit;

	public bool isKitSelected;

	public GameObject[] FrontBumpers;

	public GameObject[] RearBumpers;

	public GameObject[] Exhausts;

	public GameObject[] SideSkirts;

	public GameObject[] WheelArchs;

	/// <summary>
	/// Moved to the selected kit's BodyPos; WheelTransforms needs at least four entries, one per
	/// RimPos value the kits set.
	/// </summary>
	public Transform Body;

	public Transform[] WheelTransforms;

	/// <summary>
	/// Index 0 is treated as the stock setup: ApplyBodyKit with 0 records "HasBodyKit" as "No".
	/// </summary>
	public BodyKits[] KitSetup;

	public GameObject BodyKitModsMenu;

	[Header("Pop Ups")]
	public GameObject PurchasePopUp;

	public GameObject PurchaseContinue;

	public GameObject ErrorPopUp;

	public GameObject ErrorContinue;

	/// <summary>
	/// When true, OnEnable and Start skip the CreditManager lookup.
	/// </summary>
	public bool isGameplay;

	/// <summary>
	/// When true, OnEnable gives the car random looks instead of the saved ones and writes nothing
	/// to prefs.
	/// </summary>
	public bool isEnemy;

	/// <summary>
	/// Unity runs this before serialized values are loaded, so these act only as defaults for
	/// fields the Inspector leaves unset.
	/// </summary>
	public CarCustomizationData()
	{
		StockColorIndex = 20;
		HaveHood = true;
		HaveHeadlight = true;
		HaveSpoiler = true;
	}

	/// <summary>
	/// Runs on every enable, so re-enabling the car rereads prefs and undoes any unsaved preview
	/// done with the Show methods.
	/// </summary>
	public void OnEnable()
	{
		if (!isGameplay)
		{
			creditManager = GameObject.Find("CreditManager");
		}
		if (isEnemy)
		{
			ReadEnemyData();
		}
		else
		{
			ReadCustomizationData();
		}
	}

	/// <summary>
	/// Repeats the OnEnable lookup in case the CreditManager object did not exist yet when OnEnable
	/// ran.
	/// </summary>
	public void Start()
	{
		if (!isGameplay)
		{
			creditManager = GameObject.Find("CreditManager");
		}
	}

	/// <summary>
	/// Preview only: sets colour and gloss without writing prefs, so the next ReadCustomizationData
	/// restores the saved paint; matte uses gloss 0.3, shiny 0.729.
	/// </summary>
	public void ShowBodyColor(bool matte, int ColorIndex)
	{
		isBodyMatte = matte;
		if (isBodyMatte)
		{
			BodyMaterial.SetFloat("_Glossiness", 0.3f);
		}
		else
		{
			BodyMaterial.SetFloat("_Glossiness", 0.729f);
		}
		BodyColorIndex = ColorIndex;
		BodyMaterial.color = Colors[BodyColorIndex];
		BodyMaterial.SetColor("_Color", Colors[BodyColorIndex]);
	}

	/// <summary>
	/// Saves the matte flag as 1 or 0 and the paint index under the car's keys, so
	/// ReadCustomizationData can restore them later.
	/// </summary>
	public void ApplyBodyColor(bool matte, int ColorIndex)
	{
		isBodyMatte = matte;
		if (isBodyMatte)
		{
			ObscuredPrefs.SetInt(CarName + "BodyMatte", 1);
			BodyMaterial.SetFloat("_ReflectionStrength", 0.01f);
		}
		else
		{
			ObscuredPrefs.SetInt(CarName + "BodyMatte", 0);
			BodyMaterial.SetFloat("_Glossiness", 0.729f);
		}
		BodyColorIndex = ColorIndex;
		BodyMaterial.SetColor("_Color", Colors[BodyColorIndex]);
		ObscuredPrefs.SetInt(CarName + "BodyPaintIndex", BodyColorIndex);
	}

	/// <summary>
	/// Preview of rim paint on the currently selected rim's material only; matte turns _Reflection
	/// and _FrezPow to 0, shiny sets 0.3 and 0.75.
	/// </summary>
	public void ShowRimColor(bool matte, int ColorIndex)
	{
		isRimMatte = matte;
		if (isRimMatte)
		{
			RimMaterials[SelectedRim].SetFloat("_Reflection", 0);
			RimMaterials[SelectedRim].SetFloat("_FrezPow", 0);
		}
		else
		{
			RimMaterials[SelectedRim].SetFloat("_Reflection", 0.3f);
			RimMaterials[SelectedRim].SetFloat("_FrezPow", 0.75f);
		}
		RimColorIndex = ColorIndex;
		RimMaterials[SelectedRim].SetColor("_Color", Colors[RimColorIndex]);
	}

	/// <summary>
	/// Same material changes as ShowRimColor, plus saving the matte flag and paint index for this
	/// car.
	/// </summary>
	public void ApplyRimColor(bool matte, int ColorIndex)
	{
		isRimMatte = matte;
		if (isRimMatte)
		{
			ObscuredPrefs.SetInt(CarName + "RimMatte", 1);
			RimMaterials[SelectedRim].SetFloat("_Reflection", 0);
			RimMaterials[SelectedRim].SetFloat("_FrezPow", 0);
		}
		else
		{
			ObscuredPrefs.SetInt(CarName + "RimMatte", 0);
			RimMaterials[SelectedRim].SetFloat("_Reflection", 0.3f);
			RimMaterials[SelectedRim].SetFloat("_FrezPow", 0.75f);
		}
		RimColorIndex = ColorIndex;
		RimMaterials[SelectedRim].SetColor("_Color", Colors[RimColorIndex]);
		ObscuredPrefs.SetInt(CarName + "RimPaintIndex", RimColorIndex);
	}

	/// <summary>
	/// Hides every rim design on all four wheels and shows the given one tinted with the current
	/// rim paint; SelectedRim is not changed, so rim colour methods still tint the previously
	/// selected material.
	/// </summary>
	public void ShowRim(int RimToShow)
	{
		for (int i = 0; i < FL_Rims.Length; i++)
		{
			FL_Rims[i].SetActive(false);
			FR_Rims[i].SetActive(false);
			BL_Rims[i].SetActive(false);
			BR_Rims[i].SetActive(false);
		}
		RimMaterials[RimToShow].SetColor("_Color", Colors[RimColorIndex]);
		FL_Rims[RimToShow].SetActive(true);
		FR_Rims[RimToShow].SetActive(true);
		BL_Rims[RimToShow].SetActive(true);
		BR_Rims[RimToShow].SetActive(true);
	}

	/// <summary>
	/// Buys when ModPoints is at least the price, so equal is enough: with 500 points and a price
	/// of 300, 200 remain; with 299 points the error popup opens and nothing is saved.
	/// </summary>
	public void RimPurchase(int RimToPurchase, int RimPrice)
	{
		ModPoints = ObscuredPrefs.GetInt("ModPoints");
		if (ModPoints >= RimPrice)
		{
			// Marks this rim as owned under a key such as CarName + "Rim2", then selects it
			// straight away.
			ObscuredPrefs.SetString(CarName + "Rim" + RimToPurchase, "Unlocked");
			ObscuredPrefs.SetInt(CarName + "RimIndex", RimToPurchase);
			SelectedRim = ObscuredPrefs.GetInt(CarName + "RimIndex");
			ObscuredPrefs.SetInt("ModPoints", ModPoints - RimPrice);
			RimModsMenu.SetActive(false);
			// Tells the popup's confirm button which menu to reopen, since the rim menu is hidden
			// while the popup shows.
			PurchaseContinue.GetComponent<PopupOkay>().BackMenu = RimModsMenu;
			PurchasePopUp.SetActive(true);
			// Looked up again here because outside the editor lookup the field may still be null,
			// for example when isGameplay is set.
			if (creditManager == null)
			{
				creditManager = GameObject.Find("CreditManager");
			}
			creditManager.GetComponent<CreditManager>().UpdateCredits();
		}
		else
		{
			RimModsMenu.SetActive(false);
			ErrorContinue.GetComponent<PopupOkay>().BackMenu = RimModsMenu;
			ErrorPopUp.SetActive(true);
		}
	}

	/// <summary>
	/// Saves the rim choice and reads it back into SelectedRim, so field and prefs stay in step.
	/// </summary>
	public void ApplyRim(int RimToApply)
	{
		ObscuredPrefs.SetInt(CarName + "RimIndex", RimToApply);
		SelectedRim = ObscuredPrefs.GetInt(CarName + "RimIndex");
		// Turning the menu off and on runs its components' OnDisable and OnEnable again, which
		// lets the menu rebuild from the new saved index.
		RimModsMenu.SetActive(false);
		RimModsMenu.SetActive(true);
	}

	/// <summary>
	/// Preview only; the index must be within Hoods, and SelectedHood stays as it was.
	/// </summary>
	public void ShowHood(int HoodToShow)
	{
		for (int i = 0; i < Hoods.Length; i++)
		{
			Hoods[i].SetActive(false);
		}
		Hoods[HoodToShow].SetActive(true);
	}

	/// <summary>
	/// Same flow as RimPurchase, with the hood keys and the hood menu as the popup's return target.
	/// </summary>
	public void HoodPurchase(int HoodToPurchase, int HoodPrice)
	{
		ModPoints = ObscuredPrefs.GetInt("ModPoints");
		if (ModPoints >= HoodPrice)
		{
			ObscuredPrefs.SetString(CarName + "Hood" + HoodToPurchase, "Unlocked");
			ObscuredPrefs.SetInt(CarName + "HoodIndex", HoodToPurchase);
			SelectedHood = ObscuredPrefs.GetInt(CarName + "HoodIndex");
			ObscuredPrefs.SetInt("ModPoints", ModPoints - HoodPrice);
			HoodModsMenu.SetActive(false);
			PurchaseContinue.GetComponent<PopupOkay>().BackMenu = HoodModsMenu;
			PurchasePopUp.SetActive(true);
			if (creditManager == null)
			{
				creditManager = GameObject.Find("CreditManager");
			}
			creditManager.GetComponent<CreditManager>().UpdateCredits();
		}
		else
		{
			HoodModsMenu.SetActive(false);
			ErrorContinue.GetComponent<PopupOkay>().BackMenu = HoodModsMenu;
			ErrorPopUp.SetActive(true);
		}
	}

	/// <summary>
	/// Saves the hood index and cycles the hood menu so it refreshes.
	/// </summary>
	public void ApplyHood(int HoodToApply)
	{
		ObscuredPrefs.SetInt(CarName + "HoodIndex", HoodToApply);
		SelectedHood = ObscuredPrefs.GetInt(CarName + "HoodIndex");
		HoodModsMenu.SetActive(false);
		HoodModsMenu.SetActive(true);
	}

	public void ShowHeadlight(int HeadlightToShow)
	{
		for (int i = 0; i < Headlights.Length; i++)
		{
			Headlights[i].SetActive(false);
		}
		Headlights[HeadlightToShow].SetActive(true);
	}

	/// <summary>
	/// Same flow as RimPurchase, with the headlight keys and menu.
	/// </summary>
	public void HeadlightPurchase(int HeadlightToPurchase, int HeadlightPrice)
	{
		ModPoints = ObscuredPrefs.GetInt("ModPoints");
		if (ModPoints >= HeadlightPrice)
		{
			ObscuredPrefs.SetString(CarName + "Headlight" + HeadlightToPurchase, "Unlocked");
			ObscuredPrefs.SetInt(CarName + "HeadlightIndex", HeadlightToPurchase);
			SelectedHeadlight = ObscuredPrefs.GetInt(CarName + "HeadlightIndex");
			ObscuredPrefs.SetInt("ModPoints", ModPoints - HeadlightPrice);
			HeadlightModsMenu.SetActive(false);
			PurchaseContinue.GetComponent<PopupOkay>().BackMenu = HeadlightModsMenu;
			PurchasePopUp.SetActive(true);
			if (creditManager == null)
			{
				creditManager = GameObject.Find("CreditManager");
			}
			creditManager.GetComponent<CreditManager>().UpdateCredits();
		}
		else
		{
			HeadlightModsMenu.SetActive(false);
			ErrorContinue.GetComponent<PopupOkay>().BackMenu = HeadlightModsMenu;
			ErrorPopUp.SetActive(true);
		}
	}

	public void ApplyHeadlight(int HeadlightToApply)
	{
		ObscuredPrefs.SetInt(CarName + "HeadlightIndex", HeadlightToApply);
		SelectedHeadlight = ObscuredPrefs.GetInt(CarName + "HeadlightIndex");
		HeadlightModsMenu.SetActive(false);
		HeadlightModsMenu.SetActive(true);
	}

	public void ShowScoop(int ScoopToShow)
	{
		for (int i = 0; i < Scoops.Length; i++)
		{
			Scoops[i].SetActive(false);
		}
		Scoops[ScoopToShow].SetActive(true);
	}

	/// <summary>
	/// Same flow as RimPurchase, with the scoop keys and menu.
	/// </summary>
	public void ScoopPurchase(int ScoopToPurchase, int ScoopPrice)
	{
		ModPoints = ObscuredPrefs.GetInt("ModPoints");
		if (ModPoints >= ScoopPrice)
		{
			ObscuredPrefs.SetString(CarName + "Scoop" + ScoopToPurchase, "Unlocked");
			ObscuredPrefs.SetInt(CarName + "ScoopIndex", ScoopToPurchase);
			SelectedScoop = ObscuredPrefs.GetInt(CarName + "ScoopIndex");
			ObscuredPrefs.SetInt("ModPoints", ModPoints - ScoopPrice);
			ScoopModsMenu.SetActive(false);
			PurchaseContinue.GetComponent<PopupOkay>().BackMenu = ScoopModsMenu;
			PurchasePopUp.SetActive(true);
			if (creditManager == null)
			{
				creditManager = GameObject.Find("CreditManager");
			}
			creditManager.GetComponent<CreditManager>().UpdateCredits();
		}
		else
		{
			ScoopModsMenu.SetActive(false);
			ErrorContinue.GetComponent<PopupOkay>().BackMenu = ScoopModsMenu;
			ErrorPopUp.SetActive(true);
		}
	}

	public void ApplyScoop(int ScoopToApply)
	{
		ObscuredPrefs.SetInt(CarName + "ScoopIndex", ScoopToApply);
		SelectedScoop = ObscuredPrefs.GetInt(CarName + "ScoopIndex");
		ScoopModsMenu.SetActive(false);
		ScoopModsMenu.SetActive(true);
	}

	public void ShowSpoiler(int SpoilerToShow)
	{
		for (int i = 0; i < Spoilers.Length; i++)
		{
			Spoilers[i].SetActive(false);
		}
		Spoilers[SpoilerToShow].SetActive(true);
	}

	/// <summary>
	/// Same flow as RimPurchase, with the spoiler keys and menu.
	/// </summary>
	public void SpoilerPurchase(int SpoilerToPurchase, int SpoilerPrice)
	{
		ModPoints = ObscuredPrefs.GetInt("ModPoints");
		if (ModPoints >= SpoilerPrice)
		{
			ObscuredPrefs.SetString(CarName + "Spoiler" + SpoilerToPurchase, "Unlocked");
			ObscuredPrefs.SetInt(CarName + "SpoilerIndex", SpoilerToPurchase);
			SelectedSpoiler = ObscuredPrefs.GetInt(CarName + "SpoilerIndex");
			ObscuredPrefs.SetInt("ModPoints", ModPoints - SpoilerPrice);
			SpoilerModsMenu.SetActive(false);
			PurchaseContinue.GetComponent<PopupOkay>().BackMenu = SpoilerModsMenu;
			PurchasePopUp.SetActive(true);
			if (creditManager == null)
			{
				creditManager = GameObject.Find("CreditManager");
			}
			creditManager.GetComponent<CreditManager>().UpdateCredits();
		}
		else
		{
			SpoilerModsMenu.SetActive(false);
			ErrorContinue.GetComponent<PopupOkay>().BackMenu = SpoilerModsMenu;
			ErrorPopUp.SetActive(true);
		}
	}

	public void ApplySpoiler(int SpoilerToApply)
	{
		ObscuredPrefs.SetInt(CarName + "SpoilerIndex", SpoilerToApply);
		SelectedSpoiler = ObscuredPrefs.GetInt(CarName + "SpoilerIndex");
		SpoilerModsMenu.SetActive(false);
		SpoilerModsMenu.SetActive(true);
	}

	public void ShowRSpoiler(int RSpoilerToShow)
	{
		for (int i = 0; i < RSpoilers.Length; i++)
		{
			RSpoilers[i].SetActive(false);
		}
		RSpoilers[RSpoilerToShow].SetActive(true);
	}

	/// <summary>
	/// Same flow as RimPurchase, with the roof spoiler keys and menu.
	/// </summary>
	public void RSpoilerPurchase(int RSpoilerToPurchase, int RSpoilerPrice)
	{
		ModPoints = ObscuredPrefs.GetInt("ModPoints");
		if (ModPoints >= RSpoilerPrice)
		{
			ObscuredPrefs.SetString(CarName + "RSpoiler" + RSpoilerToPurchase, "Unlocked");
			ObscuredPrefs.SetInt(CarName + "RSpoilerIndex", RSpoilerToPurchase);
			SelectedRSpoiler = ObscuredPrefs.GetInt(CarName + "RSpoilerIndex");
			ObscuredPrefs.SetInt("ModPoints", ModPoints - RSpoilerPrice);
			RSpoilerModsMenu.SetActive(false);
			PurchaseContinue.GetComponent<PopupOkay>().BackMenu = RSpoilerModsMenu;
			PurchasePopUp.SetActive(true);
			if (creditManager == null)
			{
				creditManager = GameObject.Find("CreditManager");
			}
			creditManager.GetComponent<CreditManager>().UpdateCredits();
		}
		else
		{
			RSpoilerModsMenu.SetActive(false);
			ErrorContinue.GetComponent<PopupOkay>().BackMenu = RSpoilerModsMenu;
			ErrorPopUp.SetActive(true);
		}
	}

	public void ApplyRSpoiler(int RSpoilerToApply)
	{
		ObscuredPrefs.SetInt(CarName + "RSpoilerIndex", RSpoilerToApply);
		SelectedRSpoiler = ObscuredPrefs.GetInt(CarName + "RSpoilerIndex");
		RSpoilerModsMenu.SetActive(false);
		RSpoilerModsMenu.SetActive(true);
	}

	/// <summary>
	/// Preview of a kit: hides bumpers, exhausts, arches and skirts, shows the kit's own objects
	/// and moves body and wheels; unlike ApplyBodyKitData it leaves spoilers and hoods visible.
	/// </summary>
	public void ShowBodyKit(int BodyKitToShow)
	{
		for (int i = 0; i < FrontBumpers.Length; i++)
		{
			FrontBumpers[i].SetActive(false);
		}
		for (int j = 0; j < RearBumpers.Length; j++)
		{
			RearBumpers[j].SetActive(false);
		}
		for (int k = 0; k < Exhausts.Length; k++)
		{
			Exhausts[k].SetActive(false);
		}
		for (int l = 0; l < WheelArchs.Length; l++)
		{
			WheelArchs[l].SetActive(false);
		}
		for (int m = 0; m < SideSkirts.Length; m++)
		{
			SideSkirts[m].SetActive(false);
		}
		// The kit's Kits list decides which parts are shown, so a kit may combine any bumper,
		// exhaust, arch or skirt objects.
		for (int n = 0; n < KitSetup[BodyKitToShow].Kits.Length; n++)
		{
			KitSetup[BodyKitToShow].Kits[n].SetActive(true);
		}
		// Kits can raise or lower the body and shift the four wheels, so these positions belong to
		// the kit rather than to the car.
		Body.localPosition = KitSetup[BodyKitToShow].BodyPos;
		WheelTransforms[0].localPosition = KitSetup[BodyKitToShow].RimPos[0];
		WheelTransforms[1].localPosition = KitSetup[BodyKitToShow].RimPos[1];
		WheelTransforms[2].localPosition = KitSetup[BodyKitToShow].RimPos[2];
		WheelTransforms[3].localPosition = KitSetup[BodyKitToShow].RimPos[3];
	}

	/// <summary>
	/// Same flow as RimPurchase, and also records "HasBodyKit" as "Yes" so ReadCustomizationData
	/// sets isKitSelected.
	/// </summary>
	public void BodyKitPurchase(int KitToPurchase, int KitPrice)
	{
		ModPoints = ObscuredPrefs.GetInt("ModPoints");
		if (ModPoints >= KitPrice)
		{
			ObscuredPrefs.SetString(CarName + "BodyKit" + KitToPurchase, "Unlocked");
			ObscuredPrefs.SetInt(CarName + "BodyKitIndex", KitToPurchase);
			SelectedBodyKit = ObscuredPrefs.GetInt(CarName + "BodyKitIndex");
			ObscuredPrefs.SetString(CarName + "HasBodyKit", "Yes");
			ObscuredPrefs.SetInt("ModPoints", ModPoints - KitPrice);
			BodyKitModsMenu.SetActive(false);
			PurchaseContinue.GetComponent<PopupOkay>().BackMenu = BodyKitModsMenu;
			PurchasePopUp.SetActive(true);
			if (creditManager == null)
			{
				creditManager = GameObject.Find("CreditManager");
			}
			creditManager.GetComponent<CreditManager>().UpdateCredits();
		}
		else
		{
			BodyKitModsMenu.SetActive(false);
			ErrorContinue.GetComponent<PopupOkay>().BackMenu = BodyKitModsMenu;
			ErrorPopUp.SetActive(true);
		}
	}

	/// <summary>
	/// Saves the kit index; for a nonzero kit the visible parts are left as shown, while kit 0
	/// resets the flag to "No" and rereads all saved data to redraw the stock car.
	/// </summary>
	public void ApplyBodyKit(int KitToApply)
	{
		ObscuredPrefs.SetInt(CarName + "BodyKitIndex", KitToApply);
		SelectedBodyKit = ObscuredPrefs.GetInt(CarName + "BodyKitIndex");
		BodyKitModsMenu.SetActive(false);
		BodyKitModsMenu.SetActive(true);
		ObscuredPrefs.SetString(CarName + "HasBodyKit", "Yes");
		// The flag was first set to "Yes" above, so this overwrite is what makes kit 0 count as no
		// kit.
		if (KitToApply == 0)
		{
			ObscuredPrefs.SetString(CarName + "HasBodyKit", "No");
			ReadCustomizationData();
		}
	}

	/// <summary>
	/// Restores every saved choice in turn; any key that is missing is written with a default, so
	/// later reads always find it.
	/// </summary>
	public void ReadCustomizationData()
	{
		if (ObscuredPrefs.HasKey(CarName + "BodyPaintIndex"))
		{
			BodyColorIndex = ObscuredPrefs.GetInt(CarName + "BodyPaintIndex");
			BodyMaterial.SetColor("_Color", Colors[BodyColorIndex]);
		}
		else
		{
			// First run for this car: stores the stock paint so the key exists from now on.
			ObscuredPrefs.SetInt(CarName + "BodyPaintIndex", StockColorIndex);
			BodyMaterial.SetColor("_Color", Colors[StockColorIndex]);
			BodyColorIndex = StockColorIndex;
		}
		if (ObscuredPrefs.HasKey(CarName + "BodyMatte"))
		{
			if (ObscuredPrefs.GetInt(CarName + "BodyMatte") == 1)
			{
				isBodyMatte = true;
				BodyMaterial.SetFloat("_Glossiness", 0.3f);
			}
			else
			{
				BodyMaterial.SetFloat("_Glossiness", 0.729f);
				isBodyMatte = false;
			}
		}
		else
		{
			ObscuredPrefs.SetInt(CarName + "BodyMatte", 0);
			BodyMaterial.SetFloat("_Glossiness", 0.729f);
			isBodyMatte = false;
		}
		// Index 0 of each part type is marked unlocked here, so the first design is always owned
		// without a purchase.
		if (ObscuredPrefs.HasKey(CarName + "RimIndex"))
		{
			SelectedRim = ObscuredPrefs.GetInt(CarName + "RimIndex");
			ObscuredPrefs.SetString(CarName + "Rim" + 0, "Unlocked");
		}
		else
		{
			ObscuredPrefs.SetInt(CarName + "RimIndex", 0);
			ObscuredPrefs.SetString(CarName + "Rim" + 0, "Unlocked");
		}
		if (ObscuredPrefs.HasKey(CarName + "RimPaintIndex"))
		{
			RimColorIndex = ObscuredPrefs.GetInt(CarName + "RimPaintIndex");
			RimMaterials[SelectedRim].SetColor("_Color", Colors[RimColorIndex]);
		}
		else
		{
			// No saved rim paint yet: stores whatever RimColorIndex currently holds, its
			// serialized value on a first run.
			ObscuredPrefs.SetInt(CarName + "RimPaintIndex", RimColorIndex);
			RimMaterials[SelectedRim].SetColor("_Color", Colors[RimColorIndex]);
		}
		if (ObscuredPrefs.HasKey(CarName + "RimMatte"))
		{
			if (ObscuredPrefs.GetInt(CarName + "RimMatte") == 1)
			{
				isRimMatte = true;
				RimMaterials[SelectedRim].SetFloat("_Reflection", 0);
				RimMaterials[SelectedRim].SetFloat("_FrezPow", 0);
			}
			else
			{
				isRimMatte = false;
				RimMaterials[SelectedRim].SetFloat("_Reflection", 0.3f);
				RimMaterials[SelectedRim].SetFloat("_FrezPow", 0.75f);
			}
		}
		else
		{
			ObscuredPrefs.SetInt(CarName + "RimMatte", 0);
			isRimMatte = false;
			RimMaterials[SelectedRim].SetFloat("_Reflection", 0.3f);
			RimMaterials[SelectedRim].SetFloat("_FrezPow", 0.75f);
		}
		// Shows only the saved rim design on all four wheels; SelectedRim must be a valid index
		// into every rim array.
		for (int i = 0; i < FL_Rims.Length; i++)
		{
			FL_Rims[i].SetActive(false);
			FR_Rims[i].SetActive(false);
			BL_Rims[i].SetActive(false);
			BR_Rims[i].SetActive(false);
		}
		FL_Rims[SelectedRim].SetActive(true);
		FR_Rims[SelectedRim].SetActive(true);
		BL_Rims[SelectedRim].SetActive(true);
		BR_Rims[SelectedRim].SetActive(true);
		// Reapplies both colours after the rims are switched, because the selected rim's material
		// may differ from the one tinted earlier.
		RimMaterials[SelectedRim].SetColor("_Color", Colors[RimColorIndex]);
		BodyMaterial.SetColor("_Color", Colors[BodyColorIndex]);
		// isKitSelected is true only when the stored text is exactly "Yes"; any other value counts
		// as no kit.
		if (ObscuredPrefs.HasKey(CarName + "HasBodyKit"))
		{
			if (ObscuredPrefs.GetString(CarName + "HasBodyKit") == "Yes")
			{
				isKitSelected = true;
			}
			else
			{
				isKitSelected = false;
			}
		}
		else
		{
			isKitSelected = false;
			ObscuredPrefs.SetString(CarName + "HasBodyKit", "No");
		}
		// Parts with their Have flag off are skipped entirely, so their arrays may be empty for
		// cars without them.
		if (HaveHeadlight)
		{
			if (ObscuredPrefs.HasKey(CarName + "HeadlightIndex"))
			{
				SelectedHeadlight = ObscuredPrefs.GetInt(CarName + "HeadlightIndex");
				ObscuredPrefs.SetString(CarName + "Headlight" + 0, "Unlocked");
			}
			else
			{
				ObscuredPrefs.SetInt(CarName + "HeadlightIndex", 0);
				ObscuredPrefs.SetString(CarName + "Headlight" + 0, "Unlocked");
				SelectedHeadlight = ObscuredPrefs.GetInt(CarName + "HeadlightIndex");
			}
			for (int j = 0; j < Headlights.Length; j++)
			{
				Headlights[j].SetActive(false);
			}
			Headlights[SelectedHeadlight].SetActive(true);
		}
		if (HaveRoofScoop)
		{
			if (ObscuredPrefs.HasKey(CarName + "ScoopIndex"))
			{
				SelectedScoop = ObscuredPrefs.GetInt(CarName + "ScoopIndex");
				ObscuredPrefs.SetString(CarName + "Scoop" + 0, "Unlocked");
			}
			else
			{
				ObscuredPrefs.SetInt(CarName + "ScoopIndex", 0);
				ObscuredPrefs.SetString(CarName + "Scoop" + 0, "Unlocked");
				SelectedScoop = ObscuredPrefs.GetInt(CarName + "ScoopIndex");
			}
			for (int k = 0; k < Scoops.Length; k++)
			{
				Scoops[k].SetActive(false);
			}
			Scoops[SelectedScoop].SetActive(true);
		}
		if (HasRSpoiler)
		{
			if (ObscuredPrefs.HasKey(CarName + "RSpoilerIndex"))
			{
				SelectedRSpoiler = ObscuredPrefs.GetInt(CarName + "RSpoilerIndex");
				ObscuredPrefs.SetString(CarName + "RSpoiler" + 0, "Unlocked");
			}
			else
			{
				ObscuredPrefs.SetInt(CarName + "RSpoilerIndex", 0);
				ObscuredPrefs.SetString(CarName + "RSpoiler" + 0, "Unlocked");
				SelectedRSpoiler = ObscuredPrefs.GetInt(CarName + "RSpoilerIndex");
			}
			for (int l = 0; l < RSpoilers.Length; l++)
			{
				RSpoilers[l].SetActive(false);
			}
			RSpoilers[SelectedRSpoiler].SetActive(true);
		}
		// The kit is restored before spoiler and hood because ApplyBodyKitData hides all spoilers
		// and hoods; the blocks below turn the saved ones back on.
		if (ObscuredPrefs.HasKey(CarName + "BodyKitIndex"))
		{
			SelectedBodyKit = ObscuredPrefs.GetInt(CarName + "BodyKitIndex");
			ObscuredPrefs.SetString(CarName + "BodyKit" + 0, "Unlocked");
		}
		else
		{
			ObscuredPrefs.SetInt(CarName + "BodyKitIndex", 0);
			ObscuredPrefs.SetString(CarName + "BodyKit" + 0, "Unlocked");
			SelectedBodyKit = ObscuredPrefs.GetInt(CarName + "BodyKitIndex");
		}
		ApplyBodyKitData(SelectedBodyKit);
		// If HaveSpoiler is false, spoilers stay hidden after ApplyBodyKitData; the same holds for
		// hoods when HaveHood is false.
		if (HaveSpoiler)
		{
			if (ObscuredPrefs.HasKey(CarName + "SpoilerIndex"))
			{
				SelectedSpoiler = ObscuredPrefs.GetInt(CarName + "SpoilerIndex");
				ObscuredPrefs.SetString(CarName + "Spoiler" + 0, "Unlocked");
			}
			else
			{
				ObscuredPrefs.SetInt(CarName + "SpoilerIndex", 0);
				ObscuredPrefs.SetString(CarName + "Spoiler" + 0, "Unlocked");
				SelectedSpoiler = ObscuredPrefs.GetInt(CarName + "SpoilerIndex");
			}
			for (int m = 0; m < Spoilers.Length; m++)
			{
				Spoilers[m].SetActive(false);
			}
			Spoilers[SelectedSpoiler].SetActive(true);
		}
		if (HaveHood)
		{
			if (ObscuredPrefs.HasKey(CarName + "HoodIndex"))
			{
				SelectedHood = ObscuredPrefs.GetInt(CarName + "HoodIndex");
				ObscuredPrefs.SetString(CarName + "Hood" + 0, "Unlocked");
			}
			else
			{
				ObscuredPrefs.SetInt(CarName + "HoodIndex", 0);
				ObscuredPrefs.SetString(CarName + "Hood" + 0, "Unlocked");
				SelectedHood = ObscuredPrefs.GetInt(CarName + "HoodIndex");
			}
			for (int n = 0; n < Hoods.Length; n++)
			{
				Hoods[n].SetActive(false);
			}
			Hoods[SelectedHood].SetActive(true);
		}
	}

	/// <summary>
	/// Full kit setup used when loading: hides every kit part plus all spoilers and hoods, then
	/// shows the kit's objects and places body and wheels; callers must show spoiler and hood
	/// afterwards.
	/// </summary>
	public void ApplyBodyKitData(int BodyKitToShow)
	{
		for (int i = 0; i < FrontBumpers.Length; i++)
		{
			FrontBumpers[i].SetActive(false);
		}
		for (int j = 0; j < RearBumpers.Length; j++)
		{
			RearBumpers[j].SetActive(false);
		}
		for (int k = 0; k < Exhausts.Length; k++)
		{
			Exhausts[k].SetActive(false);
		}
		for (int l = 0; l < Spoilers.Length; l++)
		{
			Spoilers[l].SetActive(false);
		}
		for (int m = 0; m < WheelArchs.Length; m++)
		{
			WheelArchs[m].SetActive(false);
		}
		for (int n = 0; n < SideSkirts.Length; n++)
		{
			SideSkirts[n].SetActive(false);
		}
		for (int x = 0; x < Hoods.Length; x++)
		{
			Hoods[x].SetActive(false);
		}
		// Any spoiler or hood listed in the kit's Kits stays on, since this loop runs after all of
		// them were hidden.
		for (int y = 0; y < KitSetup[BodyKitToShow].Kits.Length; y++)
		{
			KitSetup[BodyKitToShow].Kits[y].SetActive(true);
		}
		Body.localPosition = KitSetup[BodyKitToShow].BodyPos;
		WheelTransforms[0].localPosition = KitSetup[BodyKitToShow].RimPos[0];
		WheelTransforms[1].localPosition = KitSetup[BodyKitToShow].RimPos[1];
		WheelTransforms[2].localPosition = KitSetup[BodyKitToShow].RimPos[2];
		WheelTransforms[3].localPosition = KitSetup[BodyKitToShow].RimPos[3];
	}

	/// <summary>
	/// Random looks for an enemy car: nothing is read from or written to prefs, and the body colour
	/// index is not stored in BodyColorIndex.
	/// </summary>
	public void ReadEnemyData()
	{
		// The integer form of Random.Range excludes the upper bound, so with 25 colours this picks
		// 0 to 24; an empty array would still give 0 and fail on the index.
		int colorIndex = UnityEngine.Random.Range(0, Colors.Length);
		BodyMaterial.SetColor("_Color", Colors[colorIndex]);
		int rimIndex = UnityEngine.Random.Range(0, FL_Rims.Length);
		for (int i = 0; i < FL_Rims.Length; i++)
		{
			FL_Rims[i].SetActive(false);
			FR_Rims[i].SetActive(false);
			BL_Rims[i].SetActive(false);
			BR_Rims[i].SetActive(false);
		}
		FL_Rims[rimIndex].SetActive(true);
		FR_Rims[rimIndex].SetActive(true);
		BL_Rims[rimIndex].SetActive(true);
		BR_Rims[rimIndex].SetActive(true);
		// Enemy rims always use palette entry 1, so Colors needs at least two entries.
		RimMaterials[rimIndex].SetColor("_Color", Colors[1]);
		int kitIndex = UnityEngine.Random.Range(0, KitSetup.Length);
		// Applied before the part blocks below, which pick and show a random spoiler and hood
		// after this call hides them.
		ApplyBodyKitData(kitIndex);
		if (HaveHeadlight)
		{
			for (int j = 0; j < Headlights.Length; j++)
			{
				Headlights[j].SetActive(false);
			}
			int headlightIndex = UnityEngine.Random.Range(0, Headlights.Length);
			Headlights[headlightIndex].SetActive(true);
		}
		if (HaveRoofScoop)
		{
			for (int k = 0; k < Scoops.Length; k++)
			{
				Scoops[k].SetActive(false);
			}
			int scoopIndex = UnityEngine.Random.Range(0, Scoops.Length);
			Scoops[scoopIndex].SetActive(true);
		}
		if (HasRSpoiler)
		{
			for (int l = 0; l < RSpoilers.Length; l++)
			{
				RSpoilers[l].SetActive(false);
			}
			int rSpoilerIndex = UnityEngine.Random.Range(0, RSpoilers.Length);
			RSpoilers[rSpoilerIndex].SetActive(true);
		}
		if (HaveSpoiler)
		{
			for (int m = 0; m < Spoilers.Length; m++)
			{
				Spoilers[m].SetActive(false);
			}
			int spoilerIndex = UnityEngine.Random.Range(0, Spoilers.Length);
			Spoilers[spoilerIndex].SetActive(true);
		}
		if (HaveHood)
		{
			for (int n = 0; n < Hoods.Length; n++)
			{
				Hoods[n].SetActive(false);
			}
			int hoodIndex = UnityEngine.Random.Range(0, Hoods.Length);
			Hoods[hoodIndex].SetActive(true);
		}
	}

	/// <summary>
	/// Random.value lies in 0 to 1, so values below 0.5 make true and false about equally likely.
	/// </summary>
	public bool randomBoolean()
	{
		return UnityEngine.Random.value < 0.5f;
	}
}
