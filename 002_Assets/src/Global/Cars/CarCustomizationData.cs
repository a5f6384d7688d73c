using System;

[Serializable]
public class CarCustomizationData : UnityEngine.MonoBehaviour
{
	public string CarName;

	public string DisplayName;

	public int CarIndex;

	public UnityEngine.GameObject creditManager;

	[UnityEngine.HeaderAttribute("Colors Settings")]
	public UnityEngine.Color[] Colors;

	public int BodyColorIndex;

	public int StockColorIndex;

	public int RimColorIndex;

	public bool isRimMatte;

	public UnityEngine.Material BodyMaterial;

	public bool isBodyMatte;

	[UnityEngine.HeaderAttribute("Rims Settings")]
	public UnityEngine.GameObject[] FL_Rims;

	public UnityEngine.GameObject[] FR_Rims;

	public UnityEngine.GameObject[] BL_Rims;

	public UnityEngine.GameObject[] BR_Rims;

	public UnityEngine.Material[] RimMaterials;

	public int SelectedRim;

	public UnityEngine.GameObject RimModsMenu;

	[UnityEngine.HeaderAttribute("Hood Settings")]
	public bool HaveHood;

	public UnityEngine.GameObject[] Hoods;

	public int SelectedHood;

	public UnityEngine.GameObject HoodModsMenu;

	[UnityEngine.HeaderAttribute("Headlight Settings")]
	public bool HaveHeadlight;

	public UnityEngine.GameObject[] Headlights;

	public int SelectedHeadlight;

	public UnityEngine.GameObject HeadlightModsMenu;

	[UnityEngine.HeaderAttribute("RoofScoop Settings")]
	public bool HaveRoofScoop;

	public UnityEngine.GameObject[] Scoops;

	public int SelectedScoop;

	public UnityEngine.GameObject ScoopModsMenu;

	private int TotalMoney;

	private int ModPoints;

	private int TotalGold;

	[UnityEngine.HeaderAttribute("Spoilers Settings")]
	public bool HaveSpoiler;

	public UnityEngine.GameObject[] Spoilers;

	public int SelectedSpoiler;

	public UnityEngine.GameObject SpoilerModsMenu;

	[UnityEngine.HeaderAttribute("Roof Spoiler Settings")]
	public bool HasRSpoiler;

	public UnityEngine.GameObject[] RSpoilers;

	public int SelectedRSpoiler;

	public UnityEngine.GameObject RSpoilerModsMenu;

	[UnityEngine.HeaderAttribute("Body Kits Settings")]
	public int SelectedBodyKit;

	public bool isKitSelected;

	public UnityEngine.GameObject[] FrontBumpers;

	public UnityEngine.GameObject[] RearBumpers;

	public UnityEngine.GameObject[] Exhausts;

	public UnityEngine.GameObject[] SideSkirts;

	public UnityEngine.GameObject[] WheelArchs;

	public UnityEngine.Transform Body;

	public UnityEngine.Transform[] WheelTransforms;

	public BodyKits[] KitSetup;

	public UnityEngine.GameObject BodyKitModsMenu;

	[UnityEngine.HeaderAttribute("Pop Ups")]
	public UnityEngine.GameObject PurchasePopUp;

	public UnityEngine.GameObject PurchaseContinue;

	public UnityEngine.GameObject ErrorPopUp;

	public UnityEngine.GameObject ErrorContinue;

	public bool isGameplay;

	public bool isEnemy;

	public CarCustomizationData()
	{
		StockColorIndex = 20;
		HaveHood = true;
		HaveHeadlight = true;
		HaveSpoiler = true;
	}

	public void OnEnable()
	{
		if (!isGameplay)
		{
			creditManager = UnityEngine.GameObject.Find("CreditManager");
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

	public void Start()
	{
		if (!isGameplay)
		{
			creditManager = UnityEngine.GameObject.Find("CreditManager");
		}
	}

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

	public void ApplyBodyColor(bool matte, int ColorIndex)
	{
		isBodyMatte = matte;
		if (isBodyMatte)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "BodyMatte", 1);
			BodyMaterial.SetFloat("_ReflectionStrength", 0.01f);
		}
		else
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "BodyMatte", 0);
			BodyMaterial.SetFloat("_Glossiness", 0.729f);
		}
		BodyColorIndex = ColorIndex;
		BodyMaterial.SetColor("_Color", Colors[BodyColorIndex]);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "BodyPaintIndex", BodyColorIndex);
	}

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

	public void ApplyRimColor(bool matte, int ColorIndex)
	{
		isRimMatte = matte;
		if (isRimMatte)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "RimMatte", 1);
			RimMaterials[SelectedRim].SetFloat("_Reflection", 0);
			RimMaterials[SelectedRim].SetFloat("_FrezPow", 0);
		}
		else
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "RimMatte", 0);
			RimMaterials[SelectedRim].SetFloat("_Reflection", 0.3f);
			RimMaterials[SelectedRim].SetFloat("_FrezPow", 0.75f);
		}
		RimColorIndex = ColorIndex;
		RimMaterials[SelectedRim].SetColor("_Color", Colors[RimColorIndex]);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "RimPaintIndex", RimColorIndex);
	}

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

	public void RimPurchase(int RimToPurchase, int RimPrice)
	{
		ModPoints = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("ModPoints");
		if (ModPoints >= RimPrice)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "Rim" + RimToPurchase, "Unlocked");
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "RimIndex", RimToPurchase);
			SelectedRim = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "RimIndex");
			int num = ModPoints - RimPrice;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ModPoints", num);
			RimModsMenu.SetActive(false);
			PurchaseContinue.GetComponent<PopupOkay>().BackMenu = RimModsMenu;
			PurchasePopUp.SetActive(true);
			if (creditManager == null)
			{
				creditManager = UnityEngine.GameObject.Find("CreditManager");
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

	public void ApplyRim(int RimToApply)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "RimIndex", RimToApply);
		SelectedRim = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "RimIndex");
		RimModsMenu.SetActive(false);
		RimModsMenu.SetActive(true);
	}

	public void ShowHood(int HoodToShow)
	{
		for (int i = 0; i < Hoods.Length; i++)
		{
			Hoods[i].SetActive(false);
		}
		Hoods[HoodToShow].SetActive(true);
	}

	public void HoodPurchase(int HoodToPurchase, int HoodPrice)
	{
		ModPoints = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("ModPoints");
		if (ModPoints >= HoodPrice)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "Hood" + HoodToPurchase, "Unlocked");
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "HoodIndex", HoodToPurchase);
			SelectedHood = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "HoodIndex");
			int num = ModPoints - HoodPrice;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ModPoints", num);
			HoodModsMenu.SetActive(false);
			PurchaseContinue.GetComponent<PopupOkay>().BackMenu = HoodModsMenu;
			PurchasePopUp.SetActive(true);
			if (creditManager == null)
			{
				creditManager = UnityEngine.GameObject.Find("CreditManager");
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

	public void ApplyHood(int HoodToApply)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "HoodIndex", HoodToApply);
		SelectedHood = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "HoodIndex");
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

	public void HeadlightPurchase(int HeadlightToPurchase, int HeadlightPrice)
	{
		ModPoints = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("ModPoints");
		if (ModPoints >= HeadlightPrice)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "Headlight" + HeadlightToPurchase, "Unlocked");
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "HeadlightIndex", HeadlightToPurchase);
			SelectedHeadlight = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "HeadlightIndex");
			int num = ModPoints - HeadlightPrice;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ModPoints", num);
			HeadlightModsMenu.SetActive(false);
			PurchaseContinue.GetComponent<PopupOkay>().BackMenu = HeadlightModsMenu;
			PurchasePopUp.SetActive(true);
			if (creditManager == null)
			{
				creditManager = UnityEngine.GameObject.Find("CreditManager");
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
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "HeadlightIndex", HeadlightToApply);
		SelectedHeadlight = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "HeadlightIndex");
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

	public void ScoopPurchase(int ScoopToPurchase, int ScoopPrice)
	{
		ModPoints = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("ModPoints");
		if (ModPoints >= ScoopPrice)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "Scoop" + ScoopToPurchase, "Unlocked");
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "ScoopIndex", ScoopToPurchase);
			SelectedScoop = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "ScoopIndex");
			int num = ModPoints - ScoopPrice;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ModPoints", num);
			ScoopModsMenu.SetActive(false);
			PurchaseContinue.GetComponent<PopupOkay>().BackMenu = ScoopModsMenu;
			PurchasePopUp.SetActive(true);
			if (creditManager == null)
			{
				creditManager = UnityEngine.GameObject.Find("CreditManager");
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
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "ScoopIndex", ScoopToApply);
		SelectedScoop = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "ScoopIndex");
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

	public void SpoilerPurchase(int SpoilerToPurchase, int SpoilerPrice)
	{
		ModPoints = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("ModPoints");
		if (ModPoints >= SpoilerPrice)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "Spoiler" + SpoilerToPurchase, "Unlocked");
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "SpoilerIndex", SpoilerToPurchase);
			SelectedSpoiler = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "SpoilerIndex");
			int num = ModPoints - SpoilerPrice;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ModPoints", num);
			SpoilerModsMenu.SetActive(false);
			PurchaseContinue.GetComponent<PopupOkay>().BackMenu = SpoilerModsMenu;
			PurchasePopUp.SetActive(true);
			if (creditManager == null)
			{
				creditManager = UnityEngine.GameObject.Find("CreditManager");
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
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "SpoilerIndex", SpoilerToApply);
		SelectedSpoiler = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "SpoilerIndex");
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

	public void RSpoilerPurchase(int RSpoilerToPurchase, int RSpoilerPrice)
	{
		ModPoints = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("ModPoints");
		if (ModPoints >= RSpoilerPrice)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "RSpoiler" + RSpoilerToPurchase, "Unlocked");
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "RSpoilerIndex", RSpoilerToPurchase);
			SelectedRSpoiler = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "RSpoilerIndex");
			int num = ModPoints - RSpoilerPrice;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ModPoints", num);
			RSpoilerModsMenu.SetActive(false);
			PurchaseContinue.GetComponent<PopupOkay>().BackMenu = RSpoilerModsMenu;
			PurchasePopUp.SetActive(true);
			if (creditManager == null)
			{
				creditManager = UnityEngine.GameObject.Find("CreditManager");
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
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "RSpoilerIndex", RSpoilerToApply);
		SelectedRSpoiler = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "RSpoilerIndex");
		RSpoilerModsMenu.SetActive(false);
		RSpoilerModsMenu.SetActive(true);
	}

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
		for (int n = 0; n < KitSetup[BodyKitToShow].Kits.Length; n++)
		{
			KitSetup[BodyKitToShow].Kits[n].SetActive(true);
		}
		Body.localPosition = KitSetup[BodyKitToShow].BodyPos;
		WheelTransforms[0].localPosition = KitSetup[BodyKitToShow].RimPos[0];
		WheelTransforms[1].localPosition = KitSetup[BodyKitToShow].RimPos[1];
		WheelTransforms[2].localPosition = KitSetup[BodyKitToShow].RimPos[2];
		WheelTransforms[3].localPosition = KitSetup[BodyKitToShow].RimPos[3];
	}

	public void BodyKitPurchase(int KitToPurchase, int KitPrice)
	{
		ModPoints = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("ModPoints");
		if (ModPoints >= KitPrice)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "BodyKit" + KitToPurchase, "Unlocked");
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "BodyKitIndex", KitToPurchase);
			SelectedBodyKit = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "BodyKitIndex");
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "HasBodyKit", "Yes");
			int num = ModPoints - KitPrice;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ModPoints", num);
			BodyKitModsMenu.SetActive(false);
			PurchaseContinue.GetComponent<PopupOkay>().BackMenu = BodyKitModsMenu;
			PurchasePopUp.SetActive(true);
			if (creditManager == null)
			{
				creditManager = UnityEngine.GameObject.Find("CreditManager");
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

	public void ApplyBodyKit(int KitToApply)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "BodyKitIndex", KitToApply);
		SelectedBodyKit = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "BodyKitIndex");
		BodyKitModsMenu.SetActive(false);
		BodyKitModsMenu.SetActive(true);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "HasBodyKit", "Yes");
		if (KitToApply == 0)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "HasBodyKit", "No");
			ReadCustomizationData();
		}
	}

	public void ReadCustomizationData()
	{
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(CarName + "BodyPaintIndex"))
		{
			BodyColorIndex = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "BodyPaintIndex");
			BodyMaterial.SetColor("_Color", Colors[BodyColorIndex]);
		}
		else
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "BodyPaintIndex", StockColorIndex);
			BodyMaterial.SetColor("_Color", Colors[StockColorIndex]);
			BodyColorIndex = StockColorIndex;
		}
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(CarName + "BodyMatte"))
		{
			if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "BodyMatte") == 1)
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
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "BodyMatte", 0);
			BodyMaterial.SetFloat("_Glossiness", 0.729f);
			isBodyMatte = false;
		}
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(CarName + "RimIndex"))
		{
			SelectedRim = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "RimIndex");
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "Rim" + 0, "Unlocked");
		}
		else
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "RimIndex", 0);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "Rim" + 0, "Unlocked");
		}
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(CarName + "RimPaintIndex"))
		{
			RimColorIndex = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "RimPaintIndex");
			RimMaterials[SelectedRim].SetColor("_Color", Colors[RimColorIndex]);
		}
		else
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "RimPaintIndex", RimColorIndex);
			RimMaterials[SelectedRim].SetColor("_Color", Colors[RimColorIndex]);
		}
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(CarName + "RimMatte"))
		{
			if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "RimMatte") == 1)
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
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "RimMatte", 0);
			isRimMatte = false;
			RimMaterials[SelectedRim].SetFloat("_Reflection", 0.3f);
			RimMaterials[SelectedRim].SetFloat("_FrezPow", 0.75f);
		}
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
		RimMaterials[SelectedRim].SetColor("_Color", Colors[RimColorIndex]);
		BodyMaterial.SetColor("_Color", Colors[BodyColorIndex]);
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(CarName + "HasBodyKit"))
		{
			if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString(CarName + "HasBodyKit") == "Yes")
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
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "HasBodyKit", "No");
		}
		if (HaveHeadlight)
		{
			if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(CarName + "HeadlightIndex"))
			{
				SelectedHeadlight = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "HeadlightIndex");
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "Headlight" + 0, "Unlocked");
			}
			else
			{
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "HeadlightIndex", 0);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "Headlight" + 0, "Unlocked");
				SelectedHeadlight = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "HeadlightIndex");
			}
			for (int j = 0; j < Headlights.Length; j++)
			{
				Headlights[j].SetActive(false);
			}
			Headlights[SelectedHeadlight].SetActive(true);
		}
		if (HaveRoofScoop)
		{
			if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(CarName + "ScoopIndex"))
			{
				SelectedScoop = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "ScoopIndex");
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "Scoop" + 0, "Unlocked");
			}
			else
			{
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "ScoopIndex", 0);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "Scoop" + 0, "Unlocked");
				SelectedScoop = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "ScoopIndex");
			}
			for (int k = 0; k < Scoops.Length; k++)
			{
				Scoops[k].SetActive(false);
			}
			Scoops[SelectedScoop].SetActive(true);
		}
		if (HasRSpoiler)
		{
			if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(CarName + "RSpoilerIndex"))
			{
				SelectedRSpoiler = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "RSpoilerIndex");
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "RSpoiler" + 0, "Unlocked");
			}
			else
			{
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "RSpoilerIndex", 0);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "RSpoiler" + 0, "Unlocked");
				SelectedRSpoiler = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "RSpoilerIndex");
			}
			for (int l = 0; l < RSpoilers.Length; l++)
			{
				RSpoilers[l].SetActive(false);
			}
			RSpoilers[SelectedRSpoiler].SetActive(true);
		}
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(CarName + "BodyKitIndex"))
		{
			SelectedBodyKit = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "BodyKitIndex");
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "BodyKit" + 0, "Unlocked");
		}
		else
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "BodyKitIndex", 0);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "BodyKit" + 0, "Unlocked");
			SelectedBodyKit = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "BodyKitIndex");
		}
		ApplyBodyKitData(SelectedBodyKit);
		if (HaveSpoiler)
		{
			if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(CarName + "SpoilerIndex"))
			{
				SelectedSpoiler = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "SpoilerIndex");
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "Spoiler" + 0, "Unlocked");
			}
			else
			{
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "SpoilerIndex", 0);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "Spoiler" + 0, "Unlocked");
				SelectedSpoiler = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "SpoilerIndex");
			}
			for (int m = 0; m < Spoilers.Length; m++)
			{
				Spoilers[m].SetActive(false);
			}
			Spoilers[SelectedSpoiler].SetActive(true);
		}
		if (HaveHood)
		{
			if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(CarName + "HoodIndex"))
			{
				SelectedHood = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "HoodIndex");
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "Hood" + 0, "Unlocked");
			}
			else
			{
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(CarName + "HoodIndex", 0);
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString(CarName + "Hood" + 0, "Unlocked");
				SelectedHood = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(CarName + "HoodIndex");
			}
			for (int n = 0; n < Hoods.Length; n++)
			{
				Hoods[n].SetActive(false);
			}
			Hoods[SelectedHood].SetActive(true);
		}
	}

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
		for (int num = 0; num < Hoods.Length; num++)
		{
			Hoods[num].SetActive(false);
		}
		for (int num2 = 0; num2 < KitSetup[BodyKitToShow].Kits.Length; num2++)
		{
			KitSetup[BodyKitToShow].Kits[num2].SetActive(true);
		}
		Body.localPosition = KitSetup[BodyKitToShow].BodyPos;
		WheelTransforms[0].localPosition = KitSetup[BodyKitToShow].RimPos[0];
		WheelTransforms[1].localPosition = KitSetup[BodyKitToShow].RimPos[1];
		WheelTransforms[2].localPosition = KitSetup[BodyKitToShow].RimPos[2];
		WheelTransforms[3].localPosition = KitSetup[BodyKitToShow].RimPos[3];
	}

	public void ReadEnemyData()
	{
		int num = UnityEngine.Random.Range(0, Colors.Length);
		BodyMaterial.SetColor("_Color", Colors[num]);
		int num2 = UnityEngine.Random.Range(0, FL_Rims.Length);
		for (int i = 0; i < FL_Rims.Length; i++)
		{
			FL_Rims[i].SetActive(false);
			FR_Rims[i].SetActive(false);
			BL_Rims[i].SetActive(false);
			BR_Rims[i].SetActive(false);
		}
		FL_Rims[num2].SetActive(true);
		FR_Rims[num2].SetActive(true);
		BL_Rims[num2].SetActive(true);
		BR_Rims[num2].SetActive(true);
		RimMaterials[num2].SetColor("_Color", Colors[1]);
		int num3 = UnityEngine.Random.Range(0, KitSetup.Length);
		ApplyBodyKitData(num3);
		if (HaveHeadlight)
		{
			for (int j = 0; j < Headlights.Length; j++)
			{
				Headlights[j].SetActive(false);
			}
			int num4 = UnityEngine.Random.Range(0, Headlights.Length);
			Headlights[num4].SetActive(true);
		}
		if (HaveRoofScoop)
		{
			for (int k = 0; k < Scoops.Length; k++)
			{
				Scoops[k].SetActive(false);
			}
			int num5 = UnityEngine.Random.Range(0, Scoops.Length);
			Scoops[num5].SetActive(true);
		}
		if (HasRSpoiler)
		{
			for (int l = 0; l < RSpoilers.Length; l++)
			{
				RSpoilers[l].SetActive(false);
			}
			int num6 = UnityEngine.Random.Range(0, RSpoilers.Length);
			RSpoilers[num6].SetActive(true);
		}
		if (HaveSpoiler)
		{
			for (int m = 0; m < Spoilers.Length; m++)
			{
				Spoilers[m].SetActive(false);
			}
			int num7 = UnityEngine.Random.Range(0, Spoilers.Length);
			Spoilers[num7].SetActive(true);
		}
		if (HaveHood)
		{
			for (int n = 0; n < Hoods.Length; n++)
			{
				Hoods[n].SetActive(false);
			}
			int num8 = UnityEngine.Random.Range(0, Hoods.Length);
			Hoods[num8].SetActive(true);
		}
	}

	public bool randomBoolean()
	{
		return UnityEngine.Random.value < 0.5f;
	}

	public void Main()
	{
	}
}
