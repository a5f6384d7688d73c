/*
 * Runs the black market supply drops. A purchase spends Money or Gold kept in ObscuredPrefs, swaps
 * the drop panel for flip cards and sets the shared BackButton to atFlip. GetCommonSupply or
 * GetRareSupply, given a card slot index, rolls a reward of mod points, a car blueprint or tune
 * tokens. It saves the reward to ObscuredPrefs, shows the matching card face and text, and locks
 * the flip cards. When a blueprint or token reward is capped, the method re-rolls by sending its
 * own name as a message.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One per common card slot; myCards needs at least three faces, with index 0 for mod points, 1 for
/// blueprints and 2 for tokens.
/// </summary>
[System.Serializable]
public class Cards
{
	public GameObject[] myCards;
	public UILabel Title;
	public UILabel Details;
}

/// <summary>
/// Same layout as Cards, for the rare slots.
/// </summary>
[System.Serializable]
public class RareCards
{
	public GameObject[] myCards;
	public UILabel Title;
	public UILabel Details;
}

[System.Serializable]
public class BlackMarketManager : MonoBehaviour
{	
	public GameObject[] SupplyDrops;
	/// <summary>
	/// Index into SupplyDrops shown on enable; the purchase methods treat 0 as the common drop and
	/// 1 as the rare drop.
	/// </summary>
	public int SupplyToShow;
	
	public GameObject creditManager;
	
	public BackButton backButton;
	
	private int myTokens;
	private int myMoney;
	private int myGold;
	
	/// <summary>
	/// CommonPrice is taken from Money, RarePrice from Gold.
	/// </summary>
	public int CommonPrice = 10500;
	public int RarePrice = 20;
	
	public GameObject PurchasePopUp;
	public GameObject PurchaseDone;
	
	public GameObject ErrorPopUp;
	public GameObject ErrorContinue;
	
	public GameObject[] ShowDropDetails;
	
	/// <summary>
	/// CarNames prefixes the ObscuredPrefs keys name+"TotalBluePrints" and name+"BluePrints";
	/// CarDisplayName at the same index is shown on the card. Indexes 6 to 8 and 1 to 4 are drawn,
	/// so both arrays need at least nine entries.
	/// </summary>
	public string[] CarNames;
	public string[] CarDisplayName;
	
	public int[] CarsTotalBP;
	
	public CarManager carManager;
	
	private int ModPoints;
	
	//Cards
	public Cards[] CardSetup;
	public GameObject[] Supply;
	public GameObject[] FlipCards;
	
	public RareCards[] RareCardSetup;
	public GameObject[] RareSupply;
	public GameObject[] RareFlipCards;
	
	/// <summary>
	/// One label per rare slot, showing how many blueprints were granted.
	/// </summary>
	public UILabel[] BPAmount_Label;
	
	/// <summary>
	/// Hides every drop and detail panel, then shows only SupplyToShow, and looks up CreditManager
	/// by name on each enable.
	/// </summary>
	public void OnEnable()
	{
		for(int x = 0; x < SupplyDrops.Length; x++)
		{
			SupplyDrops[x].SetActive(false);
		}
		
		for(int x = 0; x < ShowDropDetails.Length; x++)
		{
			ShowDropDetails[x].SetActive(false);
		}
		
		SupplyDrops[SupplyToShow].SetActive(true);
		creditManager = GameObject.Find("CreditManager");
		
		myTokens = ObscuredPrefs.GetInt("Token");
	}
	
	/// <summary>
	/// With Money 15000, 4500 is saved and the credits display refreshed. With less than
	/// CommonPrice, nothing is spent and the error pop-up is shown; its continue returns to
	/// SupplyDrops[0].
	/// </summary>
	public void PurchaseCommon()
	{
		myMoney = ObscuredPrefs.GetInt("Money");
		if(myMoney >= CommonPrice)
		{
			int MoneyLeft = myMoney - CommonPrice;
			ObscuredPrefs.SetInt("Money",MoneyLeft);
			creditManager.GetComponent<CreditManager>().UpdateCredits();
			
			// PurchaseDone's BackMenu is set before the pop-up opens, so confirming leads to the
			// common drop details.
			PurchaseDone.GetComponent<PopupOkay>().BackMenu = ShowDropDetails[0];
			
			PurchasePopUp.SetActive(true);
			
			SupplyDrops[0].SetActive(false);
			
			// FlipCards is indexed with Supply's indexes, so it needs at least Supply.Length
			// entries.
			for(int x = 0; x < Supply.Length; x++)
			{
				Supply[x].SetActive(false);
				FlipCards[x].SetActive(true);
			}
			
			backButton.state = myState.atFlip;
		}
		else
		{
			ErrorContinue.GetComponent<PopupOkay>().BackMenu = SupplyDrops[0];
			ErrorPopUp.SetActive(true);
		}
	}
	
	public void GetCommonSupply(int card)
	{
		// Random.Range with ints excludes the upper bound, giving 0 to 19: 0 to 7 is mod points (8
		// in 20), 8 to 14 blueprints (7 in 20), 15 to 19 tokens (5 in 20).
		int RandomSupply = Random.Range(0,20);
		Debug.Log(RandomSupply);
		//MOD POINTS
		if(RandomSupply <= 7)
		{
			Debug.Log("MOD REWARD");
			Supply[card].SetActive(true);
			
			// All three faces are switched off before one is switched on, so a slot shows only the
			// new reward.
			CardSetup[card].myCards[0].SetActive(false);
			CardSetup[card].myCards[1].SetActive(false);
			CardSetup[card].myCards[2].SetActive(false);
			
			CardSetup[card].myCards[0].SetActive(true);
			//Mods
			ModPoints = ObscuredPrefs.GetInt("ModPoints");
			ModPoints = ModPoints + 1000;
			
			ObscuredPrefs.SetInt("ModPoints",ModPoints);
			creditManager.GetComponent<CreditManager>().UpdateCredits();
			
			CardSetup[card].Title.text = "MOD POINTS";
			CardSetup[card].Details.text = "Free Car Mods";
			
			// All active flip cards become unflippable, so one reveal per purchase.
			for(int x = 0; x < FlipCards.Length; x++)
			{
				if(FlipCards[x].activeSelf == true)
					FlipCards[x].GetComponent<FlipCard>().isFlipable = false;
			}
		}
		//BLUEPRINT
		else if(RandomSupply > 7 && RandomSupply <= 14)
		{
			Debug.Log("BLUE PRINTS");
			
			// Draws car index 6, 7 or 8.
			int RandomCar = Random.Range(6,9); //SELECT FROM COMMON CARS ONLY
			int CarBPMax = ObscuredPrefs.GetInt(CarNames[RandomCar] + "TotalBluePrints");
			
			int CarBPCurrent = ObscuredPrefs.GetInt(CarNames[RandomCar] + "BluePrints");
			
			// A blueprint is granted only below the car's total; with 5 of 5 the method re-rolls
			// instead.
			if(CarBPCurrent < CarBPMax)
			{
				Supply[card].SetActive(true);
				
				CardSetup[card].myCards[0].SetActive(false);
				CardSetup[card].myCards[1].SetActive(false);
				CardSetup[card].myCards[2].SetActive(false);
				
				CardSetup[card].myCards[1].SetActive(true);
				
				CarBPCurrent = CarBPCurrent + 1;
				
				ObscuredPrefs.SetInt(CarNames[RandomCar] + "BluePrints",CarBPCurrent);
				
				CardSetup[card].Title.text = "BLUE PRINTS";
				CardSetup[card].Details.text = CarDisplayName[RandomCar];
			}
			else
			{
				// SendMessage calls GetCommonSupply again on this GameObject with the same slot,
				// and the new roll may land in any branch.
				gameObject.SendMessage("GetCommonSupply", card);
			}
			
			for(int x = 0; x < FlipCards.Length; x++)
			{
				if(FlipCards[x].activeSelf == true)
					FlipCards[x].GetComponent<FlipCard>().isFlipable = false;
			}
		}
		//TUNE TOKENS
		else if(RandomSupply > 14  && RandomSupply <= 20)
		{
			myTokens = ObscuredPrefs.GetInt("Token");
			// Tokens are granted only below 12; adding 3 means 11 becomes 14, the most reachable
			// through this path. Otherwise the method re-rolls.
			if(myTokens < 12)
			{
				Debug.Log("TOKEN REWARD");
				Supply[card].SetActive(true);
				
				CardSetup[card].myCards[0].SetActive(false);
				CardSetup[card].myCards[1].SetActive(false);
				CardSetup[card].myCards[2].SetActive(false);
				
				CardSetup[card].myCards[2].SetActive(true);
				
				myTokens = myTokens + 3;
				
				ObscuredPrefs.SetInt("Token",myTokens);
				creditManager.GetComponent<CreditManager>().UpdateCredits();
				
				CardSetup[card].Title.text = "TUNE TOKEN";
				CardSetup[card].Details.text = "FREE UPGRADES";
				
				for(int x = 0; x < FlipCards.Length; x++)
				{
					if(FlipCards[x].activeSelf == true)
						FlipCards[x].GetComponent<FlipCard>().isFlipable = false;
				}
			}
			else
			{
				gameObject.SendMessage("GetCommonSupply", card);
			}
		}
	}
	
	//RARE
	public void PurchaseRare()
	{
		// Same flow as PurchaseCommon, using Gold, RarePrice and index 1 of SupplyDrops and
		// ShowDropDetails.
		myGold = ObscuredPrefs.GetInt("Gold");
		if(myGold >= RarePrice)
		{
			int GoldLeft = myGold - RarePrice;
			ObscuredPrefs.SetInt("Gold",GoldLeft);
			creditManager.GetComponent<CreditManager>().UpdateCredits();
			
			PurchaseDone.GetComponent<PopupOkay>().BackMenu = ShowDropDetails[1];
			
			PurchasePopUp.SetActive(true);
			
			SupplyDrops[1].SetActive(false);
			
			for(int x = 0; x < Supply.Length; x++)
			{
				RareSupply[x].SetActive(false);
				RareFlipCards[x].SetActive(true);
			}
			
			backButton.state = myState.atFlip;
		}
		else
		{
			ErrorContinue.GetComponent<PopupOkay>().BackMenu = SupplyDrops[1];
			ErrorPopUp.SetActive(true);
		}
	}
	
	public void GetRareSupply(int card)
	{
		// Rolls 0 to 19: 0 to 3 is mod points (4 in 20), 4 to 15 blueprints (12 in 20), 16 to 19
		// tokens (4 in 20).
		int RandomSupply = Random.Range(0,20);
		Debug.Log(RandomSupply);
		//MOD POINTS
		if(RandomSupply <= 3)
		{
			Debug.Log("MOD REWARD");
			RareSupply[card].SetActive(true);
			
			RareCardSetup[card].myCards[0].SetActive(false);
			RareCardSetup[card].myCards[1].SetActive(false);
			RareCardSetup[card].myCards[2].SetActive(false);
			
			RareCardSetup[card].myCards[0].SetActive(true);
			//Mods
			ModPoints = ObscuredPrefs.GetInt("ModPoints");
			ModPoints = ModPoints + 8000;
			
			ObscuredPrefs.SetInt("ModPoints",ModPoints);
			creditManager.GetComponent<CreditManager>().UpdateCredits();
			
			RareCardSetup[card].Title.text = "MOD POINTS";
			RareCardSetup[card].Details.text = "Free Car Mods";
			
			for(int x = 0; x < RareFlipCards.Length; x++)
			{
				if(RareFlipCards[x].activeSelf == true)
					RareFlipCards[x].GetComponent<FlipCard>().isFlipable = false;
			}
		}
		//BLUEPRINT
		else if(RandomSupply > 3 && RandomSupply <= 15)
		{
			Debug.Log("BLUE PRINTS");
			
			// Draws car index 1, 2, 3 or 4.
			int RandomCar = Random.Range(1,5); //SELECT FROM RARE CARS ONLY
			
			int CarBPMax = ObscuredPrefs.GetInt(CarNames[RandomCar] + "TotalBluePrints");
			
			int CarBPCurrent = ObscuredPrefs.GetInt(CarNames[RandomCar] + "BluePrints");
			
			if(CarBPCurrent < CarBPMax)
			{
				RareSupply[card].SetActive(true);
				
				RareCardSetup[card].myCards[0].SetActive(false);
				RareCardSetup[card].myCards[1].SetActive(false);
				RareCardSetup[card].myCards[2].SetActive(false);
				
				RareCardSetup[card].myCards[1].SetActive(true);
				
				// With total 10 and current 7, 3 remain, so a bonus of 1 or 2 is added. With
				// current 9, exactly 1 is added, so the total is never passed.
				int MaxToGiveOut = CarBPMax - CarBPCurrent;
				if(MaxToGiveOut > 1)
				{
					int Bonus = Random.Range(1,3);
					CarBPCurrent = CarBPCurrent + Bonus;
					BPAmount_Label[card].text = "x " + Bonus;
				}
				else
				{
					CarBPCurrent = CarBPCurrent + 1;
					BPAmount_Label[card].text = "x 1";
				}
				
				ObscuredPrefs.SetInt(CarNames[RandomCar] + "BluePrints",CarBPCurrent);
				
				RareCardSetup[card].Title.text = "BLUE PRINTS";
				RareCardSetup[card].Details.text = CarDisplayName[RandomCar];
			}
			else
			{
				gameObject.SendMessage("GetRareSupply", card);
			}
			
			for(int x = 0; x < RareFlipCards.Length; x++)
			{
				if(RareFlipCards[x].activeSelf == true)
					RareFlipCards[x].GetComponent<FlipCard>().isFlipable = false;
			}
		}
		//TUNE TOKENS
		else if(RandomSupply > 15  && RandomSupply <= 20)
		{
			myTokens = ObscuredPrefs.GetInt("Token");
			// Tokens are granted only below 20, so the count can reach at most 22 through this
			// path.
			if(myTokens < 20)
			{
				Debug.Log("TOKEN REWARD");
				RareSupply[card].SetActive(true);
				
				RareCardSetup[card].myCards[0].SetActive(false);
				RareCardSetup[card].myCards[1].SetActive(false);
				RareCardSetup[card].myCards[2].SetActive(false);
				
				RareCardSetup[card].myCards[2].SetActive(true);
				
				myTokens = myTokens + 3;
				
				ObscuredPrefs.SetInt("Token",myTokens);
				creditManager.GetComponent<CreditManager>().UpdateCredits();
				
				RareCardSetup[card].Title.text = "TUNE TOKEN";
				RareCardSetup[card].Details.text = "FREE UPGRADES";
			}
			else
			{
				gameObject.SendMessage("GetRareSupply", card);
			}
			
			// The flip cards are locked after either token outcome, including after a re-roll has
			// already run.
			for(int x = 0; x < RareFlipCards.Length; x++)
			{
				if(RareFlipCards[x].activeSelf == true)
					RareFlipCards[x].GetComponent<FlipCard>().isFlipable = false;
			}
		}
	}
}
