using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Shows the selected car's stats and upgrade stars and applies purchases. Each of six upgrades has
/// levels 0 to 2; reaching 2 locks it and adds one car star, capped at 5.
/// </summary>
public class UpgradesManager : MonoBehaviour {
	public CarManager carManager; 	//drag carmanager that exist  in this gameobject
	 CarCustomizationData carCustomization;
	 CarLocked carLocked;
	public BackButton backButton;
	//Current level of each upgrades
	//Also used sa reference for numebr of stars shown
	int EngineLvl;
	int GearLvl;
	int ECULvl;
	int TurboLvl;
	int WheelLvl;
	int NitroLvl;
	public GameObject[] GarageCars; //to collect locked data of all cars

	//we get all car data with this index
	[Header("Car Data")]
	public string  CarName;
	 public int CarIndex;
	//display the car name
	public string CarDisplayName;
	//display car power or performance
	public int CarPR;
	//user to upgrade top speed
	public int TopSpeed;
	//user to upgrade accel
	public int Accel; 
	//user to upgrade nitro
	public int Nitro;
	//car star to tell customer that this car is good or bad (kind of)
	public int CarStars;

	/*	This part store the display objects info
		example to display car name, car power, top speed,
		accel and nitro display in garage*/
	[Header("Display Objects")]
	public UILabel NameLabel; //car name
	public UILabel PRLabel; // car power
	public UILabel SpeedLabel; // top speed value
	public UILabel AccelLabel; // accel speed value
	public UILabel NitroLabel; // nitro value

	public GameObject[] Stars; // display stars rating
	public Color StarColor; //color of star
	public Color StockColor;//default color of star
	//star display for each upgrades
	
	int Eng_Stars;
	int Gear_Stars;
	int Ecu_Stars;
	int Wheel_Stars;
	int Nitro_Stars;
	int Turbo_Stars;
	//this part store the upgrades star objects
	[Header("Upgrades Buttons")]
	public GameObject[] EngineStars;
	public GameObject[] GearBoxStars;
	public GameObject[] ECUStars;
	public GameObject[] TurboStars;
	public GameObject[] WheelsStars;
	public GameObject[] NitroStars;	
	/*These are the upgrades button
	when maxed out will be turn on
	and will show maxed
	and will lock user to purchase*/
	public GameObject EngineMaxed; //engine maxed button
	public GameObject TurboMaxed; // turbo maxed
	public GameObject GearBoxMaxed; // gearbox maxed
	public GameObject WheelMaxed; // wheel maxed
	public GameObject ECUMaxed; // ecu maxed
	public GameObject NitroMaxed; // nitro maxed
	//this part store objects of upgrades top speed function
	//when user purchase when use upgrades function
	public GameObject PurchasePopUp; //popup that will notice that user purchase something
	public GameObject PurchaseContinue; //back to tiles main browse
	public GameObject Tiles;
	public GameObject TopSpeedIcon;


//this part used to get the car data
	public virtual void  OnEnable (){
		
		//turn off upgrades maxed button
		EngineMaxed.SetActive(false);
		TurboMaxed.SetActive(false);
		GearBoxMaxed.SetActive(false);
		WheelMaxed.SetActive(false);
		ECUMaxed.SetActive(false);
		NitroMaxed.SetActive(false);
		
		//get current car index
		CarIndex = carManager.CarIndex; //assign c arIndex to local value of this script
		
		// Cars and GarageCars must be in the same order, since both are indexed by
		// carManager.CarIndex.
		carCustomization = carManager.Cars[CarIndex].GetComponent<CarCustomizationData>(); //get all car data by using index
		carLocked = GarageCars[CarIndex].GetComponent<CarLocked>(); //get all garage car data by using index

		CarName = carCustomization.CarName; //set car name
		CarDisplayName = carCustomization.DisplayName; //set dispaly name
		CarPR = carLocked.CarPR; //car power
		CarStars = carLocked.CarStars; //car stars
		TopSpeed = carLocked.CarTopSpeed; //set top speed
		Accel = carLocked.CarAccel; //accel
		Nitro = carLocked.CarNitro; // nitro
		
		/*We saved , engine stars, gearbox stars, turbo stars, ecu stars, wheel stars, nitro star
		 in this script we use the upgrades stars, max is 2 and after maxing the max upgrades, we add 1 star into 
		 mother star, the car star in other word*/

		if (ObscuredPrefs.HasKey(CarName+"EngineStars"))
			Eng_Stars = ObscuredPrefs.GetInt(CarName+"EngineStars");
		else
			ObscuredPrefs.SetInt(CarName+"EngineStars", Eng_Stars);
		
		if (ObscuredPrefs.HasKey(CarName+"GearBoxStars"))
			Gear_Stars = ObscuredPrefs.GetInt(CarName+"GearBoxStars");
		else
			ObscuredPrefs.SetInt(CarName+"GearBoxStars", Gear_Stars);
		
		if (ObscuredPrefs.HasKey(CarName+"ECUStars"))
			Ecu_Stars = ObscuredPrefs.GetInt(CarName+"ECUStars");
		else
			ObscuredPrefs.SetInt(CarName+"ECUStars", Ecu_Stars);
		
		if (ObscuredPrefs.HasKey(CarName+"WheelsStars"))
			Wheel_Stars = ObscuredPrefs.GetInt(CarName+"WheelsStars");
		else
			ObscuredPrefs.SetInt(CarName+"WheelsStars", Wheel_Stars);
		
		if (ObscuredPrefs.HasKey(CarName+"NitroStars"))
			Nitro_Stars = ObscuredPrefs.GetInt(CarName+"NitroStars");
		else
			ObscuredPrefs.SetInt(CarName+"NitroStars", Nitro_Stars);
		
		if (ObscuredPrefs.HasKey(CarName+"TurboStars"))
			Turbo_Stars = ObscuredPrefs.GetInt(CarName+"TurboStars");
		else
			ObscuredPrefs.SetInt(CarName+"TurboStars", Turbo_Stars);
		
		
		/*
		here we get the upgrades level, the level is just mean to tell what stars is active, 
		and to tell that they are not adding too much, max is 2, using of stars to determine level
		numebr of stars is same number with level, when stars is 2, that mean upgrades has reach 2nd

		max level, and if we add more, the app will crash due to OUT OF RANGE VALUE
		*/
		EngineLvl = ObscuredPrefs.GetInt(CarName+"EngineLvl");
		GearLvl = ObscuredPrefs.GetInt(CarName+"GearLvl");
		ECULvl = ObscuredPrefs.GetInt(CarName+"ECULvl");
		TurboLvl = ObscuredPrefs.GetInt(CarName+"TurboLvl");
		WheelLvl = ObscuredPrefs.GetInt(CarName+"WheelLvl");
		NitroLvl = ObscuredPrefs.GetInt(CarName+"NitroLvl");
		
		/*here we just assign an object from scene*/
		NameLabel.text = CarDisplayName;
		PRLabel.text = CarPR.ToString();
		
		/*
		Here we only want to display whole set of stars by default we calling upgrades
		when we exit this script, and called again, we always check with carstars value
		if stars has reach max, the all car star will become gold
		if car star is 5, mean all star will become gold
		we do this to increase user interest, other user want to get 5 stars cars because
		it looks more cool*/
		for(int i = 0; i < Stars.Length; i++)
			Stars[i].GetComponent<UISprite>().color = StockColor;
		for(int i = 0; i < CarStars;i++)
			Stars[i].GetComponent<UISprite>().color = StarColor;
		
		SpeedLabel.text = TopSpeed.ToString();
		AccelLabel.text = Accel.ToString();
		NitroLabel.text = Nitro.ToString();	
		
		/*Here we want to make sure stars of each upgrades
		is turn off completely,other than that we may sure that the each upgrades star are not on gold,
		before we turn it on gold*/
		for(int i = 0; i < EngineStars.Length; i++)
		{
			EngineStars[i].GetComponent<UISprite>().color = StockColor;
			ECUStars[i].GetComponent<UISprite>().color = StockColor;
			GearBoxStars[i].GetComponent<UISprite>().color = StockColor;
			WheelsStars[i].GetComponent<UISprite>().color = StockColor;
			NitroStars[i].GetComponent<UISprite>().color = StockColor;
			TurboStars[i].GetComponent<UISprite>().color = StockColor;

		}
		/*here we turn on the engine star into gold when the level is match*/
		for(int i = 0; i < EngineLvl;i++)
			EngineStars[i].GetComponent<UISprite>().color = StarColor;
		/*here we turn on turbo star into gold when level is match*/
		for(int i = 0; i < TurboLvl;i++)
			TurboStars[i].GetComponent<UISprite>().color = StarColor;
		
		/*here we turn on gearbox star into gold when level is match*/
		for(int i = 0; i < GearLvl;i++)
			GearBoxStars[i].GetComponent<UISprite>().color = StarColor;

		/*here we turn on wheel star into gold when level is match*/
		for(int i = 0; i < WheelLvl;i++)
			WheelsStars[i].GetComponent<UISprite>().color = StarColor;

		/*here we turn on ecu star into gold when level is match*/
		for(int i = 0; i < ECULvl;i++)
			ECUStars[i].GetComponent<UISprite>().color = StarColor;

		/*here we turn on nitro star into gold when level is match*/
		for(int i = 0; i < NitroLvl;i++)
			NitroStars[i].GetComponent<UISprite>().color = StarColor;


		/*here we turn on engine maxed button, make user cant purchase engine upgrades*/
		if (EngineLvl == 2)
			EngineMaxed.SetActive(true);
		/*here we turn on turbo maxed button, make user cant purchase turbo upgrades*/
		if (TurboLvl == 2)
			TurboMaxed.SetActive(true);
		/*here we turn on gearbox maxed button, make user cant purchase gearbox upgrades*/
		if (GearLvl == 2)
			GearBoxMaxed.SetActive(true);
		/*here we turn on wheel maxed button, make user cant purchase wheel upgrades*/
		if (WheelLvl == 2)
			WheelMaxed.SetActive(true);
		/*here we turn on ecu maxed button, make user cant purchase ecu upgrades*/
		if (ECULvl == 2)
			ECUMaxed.SetActive(true);
		/*here we turn on nitro maxed button, make user cant purchase nitro upgrades*/
		if (NitroLvl == 2)
			NitroMaxed.SetActive(true);

	}

	/*Here we have the upgrades function*/
	public virtual  void  EngineUpgrades (int SpeedAdd, int Price){
		//add top speed
		TopSpeed = TopSpeed + SpeedAdd;
		SpeedLabel.text = TopSpeed.ToString();
		backButton.state = myState.atUpgrades;
		
		ObscuredPrefs.SetInt(CarName+"TopSpeed", TopSpeed);
		
		// The balance is read from prefs on each purchase rather than cached. With 1000 tokens and
		// Price 250, 750 is stored.
		int tokens = ObscuredPrefs.GetInt("Token");
		tokens = tokens - Price;
		ObscuredPrefs.SetInt("Token", tokens);
		// BackMenu is set before the popup opens so its continue button returns to Tiles.
		PurchaseContinue.GetComponent<PopupOkay>().BackMenu = Tiles;
		PurchasePopUp.SetActive(true);
		
		//add level star
		if (EngineLvl < 2){
		EngineLvl = EngineLvl + 1;
		ObscuredPrefs.SetInt(CarName+"EngineLvl", EngineLvl);
		}
		
		
		//if level is max, maxed out
		if (EngineLvl == 2)
		{
			EngineMaxed.SetActive(true);
			// CarStars never goes past 5 here, so once it is 5 further maxed upgrades add no car
			// star; Stars needs at least 5 entries.
			if (CarStars < 5)
			{
				CarStars = CarStars + 1;
				ObscuredPrefs.SetInt(CarName+"CarStars", CarStars);
				// Stock first, then gold for the first CarStars entries, so 3 car stars gives
				// three gold stars and the rest stock.
				for(var i = 0; i < Stars.Length; i++)
					Stars[i].GetComponent<UISprite>().color = StockColor;
				for(var x = 0; x < CarStars;x++)
					Stars[x].GetComponent<UISprite>().color = StarColor;
			}
		}
		
		//try to be accurate
		for (var y = 0; y < EngineLvl;y++)
			EngineStars[y].GetComponent<UISprite>().color = StarColor;
		
		//add more car performance display
		CarPR = CarPR + Random.Range(5, 13);
		PRLabel.text = CarPR.ToString();
		ObscuredPrefs.SetInt(CarName+"CarPR", CarPR);

	}
	
	
	/// <summary>
	/// Same flow as EngineUpgrades, also raising TopSpeed; the level key, maxed button, star row
	/// and PR range differ.
	/// </summary>
	public virtual  void  TurboUpgrades (int SpeedAdd, int Price){
		TopSpeed = TopSpeed + SpeedAdd;
		SpeedLabel.text = TopSpeed.ToString();
		backButton.state = myState.atUpgrades;
		
		ObscuredPrefs.SetInt(CarName+"TopSpeed", TopSpeed);
		
		int tokens = ObscuredPrefs.GetInt("Token");
		tokens = tokens - Price;
		ObscuredPrefs.SetInt("Token", tokens);
		
		PurchaseContinue.GetComponent<PopupOkay>().BackMenu = Tiles;
		PurchasePopUp.SetActive(true);
		
		if (TurboLvl < 2){
			TurboLvl = TurboLvl + 1;
			ObscuredPrefs.SetInt(CarName+"TurboLvl", TurboLvl);
		}
		
		if (TurboLvl == 2)
		{
			TurboMaxed.SetActive(true);
			if (CarStars < 5)
			{
				CarStars = CarStars + 1;
				ObscuredPrefs.SetInt(CarName+"CarStars", CarStars);
				for(var i = 0; i < Stars.Length; i++)
					Stars[i].GetComponent<UISprite>().color = StockColor;
				for(var x = 0; x < CarStars;x++)
					Stars[x].GetComponent<UISprite>().color = StarColor;
			}
		}
		
		for (var y = 0; y < TurboLvl;y++)
			TurboStars[y].GetComponent<UISprite>().color = StarColor;
		
		
		
		// PR rises by 6 to 9.
		CarPR = CarPR + Random.Range(6, 10);
		PRLabel.text = CarPR.ToString();
		ObscuredPrefs.SetInt(CarName+"CarPR", CarPR);
    }
	
	
	
	/// <summary>
	/// Same flow as EngineUpgrades, but raises Accel and saves it under CarName+"Accel".
	/// </summary>
	public virtual  void  GearboxUpgrades (int SpeedAdd, int Price){
		Accel = Accel + SpeedAdd;
		AccelLabel.text = Accel.ToString();
		backButton.state = myState.atUpgrades;
		
		ObscuredPrefs.SetInt(CarName+"Accel", Accel);
		
		int tokens = ObscuredPrefs.GetInt("Token");
		tokens = tokens - Price;
		ObscuredPrefs.SetInt("Token", tokens);
		
		PurchaseContinue.GetComponent<PopupOkay>().BackMenu = Tiles;
		PurchasePopUp.SetActive(true);
		
		if (GearLvl < 2){
			GearLvl = GearLvl + 1;
			ObscuredPrefs.SetInt(CarName+"GearLvl", GearLvl);
		}
		
		
		if (GearLvl == 2)
		{
			GearBoxMaxed.SetActive(true);
			if (CarStars < 5)
			{
				CarStars = CarStars + 1;
				ObscuredPrefs.SetInt(CarName+"CarStars", CarStars);
				for(var i = 0; i < Stars.Length; i++)
					Stars[i].GetComponent<UISprite>().color = StockColor;
				for(var x = 0; x < CarStars;x++)
					Stars[x].GetComponent<UISprite>().color = StarColor;
			}
		}
		
		for (var y = 0; y < GearLvl;y++)
			GearBoxStars[y].GetComponent<UISprite>().color = StarColor;
		
		
		// PR rises by 8 to 11.
		CarPR = CarPR + Random.Range(8, 12);
		PRLabel.text = CarPR.ToString();
		ObscuredPrefs.SetInt(CarName+"CarPR", CarPR);
		
    }
	
	/// <summary>
	/// Also raises Accel, so gearbox and wheel purchases add to the same stat and key.
	/// </summary>
	public virtual  void  WheelUpgrades (int SpeedAdd, int Price){
		Accel = Accel + SpeedAdd;
		AccelLabel.text = Accel.ToString();
		backButton.state = myState.atUpgrades;
		
		ObscuredPrefs.SetInt(CarName+"Accel", Accel);
		
		int tokens = ObscuredPrefs.GetInt("Token");
		tokens = tokens - Price;
		ObscuredPrefs.SetInt("Token", tokens);
		
		PurchaseContinue.GetComponent<PopupOkay>().BackMenu = Tiles;
		PurchasePopUp.SetActive(true);
		
		if (WheelLvl < 2){
			WheelLvl = WheelLvl + 1;
			ObscuredPrefs.SetInt(CarName+"WheelLvl", WheelLvl);
		}
		
		if (WheelLvl == 2)
		{
			WheelMaxed.SetActive(true);
			if (CarStars < 5)
			{
				CarStars = CarStars + 1;
				ObscuredPrefs.SetInt(CarName+"CarStars", CarStars);
				for(var i = 0; i < Stars.Length; i++)
					Stars[i].GetComponent<UISprite>().color = StockColor;
				for(var x = 0; x < CarStars;x++)
					Stars[x].GetComponent<UISprite>().color = StarColor;
			}
		}
		
		for (var y = 0; y < WheelLvl;y++)
			WheelsStars[y].GetComponent<UISprite>().color = StarColor;

		
		// PR rises by 4 to 14.
		CarPR = CarPR + Random.Range(4, 15);
		PRLabel.text = CarPR.ToString();
		ObscuredPrefs.SetInt(CarName+"CarPR", CarPR);
		
    }
	
	
	/// <summary>
	/// Raises Nitro rather than top speed; ECU and nitro purchases add to the same Nitro stat and
	/// key.
	/// </summary>
	public virtual  void  ECUUpgrades (int SpeedAdd, int Price){
		Nitro = Nitro + SpeedAdd;
		NitroLabel.text = Nitro.ToString();
		backButton.state = myState.atUpgrades;
		
		ObscuredPrefs.SetInt(CarName+"Nitro", Nitro);
		
		int tokens = ObscuredPrefs.GetInt("Token");
		tokens = tokens - Price;
		ObscuredPrefs.SetInt("Token", tokens);
		
		PurchaseContinue.GetComponent<PopupOkay>().BackMenu = Tiles;
		PurchasePopUp.SetActive(true);
		
		if (ECULvl < 2){
			ECULvl = ECULvl + 1;
			ObscuredPrefs.SetInt(CarName+"ECULvl", ECULvl);
		}
		
		if (ECULvl == 2)
		{
			ECUMaxed.SetActive(true);
			if (CarStars < 5)
			{
				CarStars = CarStars + 1;
				ObscuredPrefs.SetInt(CarName+"CarStars", CarStars);
				for(var i = 0; i < Stars.Length; i++)
					Stars[i].GetComponent<UISprite>().color = StockColor;
				for(var x = 0; x < CarStars;x++)
					Stars[x].GetComponent<UISprite>().color = StarColor;	
			}
		}
		
		for (var y = 0; y < ECULvl;y++)
			ECUStars[y].GetComponent<UISprite>().color = StarColor;


		// PR rises by 7 to 12.
		CarPR = CarPR + Random.Range(7, 13);
		PRLabel.text = CarPR.ToString();
		ObscuredPrefs.SetInt(CarName+"CarPR", CarPR);
		
    }
	
	/// <summary>
	/// Same flow as ECUUpgrades, with the nitro level, maxed button and star row.
	/// </summary>
	public virtual  void  NitroUpgrades (int SpeedAdd, int Price){
		Nitro = Nitro + SpeedAdd;
		NitroLabel.text = Nitro.ToString();
		backButton.state = myState.atUpgrades;
		
		ObscuredPrefs.SetInt(CarName+"Nitro", Nitro);
		
		int tokens = ObscuredPrefs.GetInt("Token");
		tokens = tokens - Price;
		ObscuredPrefs.SetInt("Token", tokens);
		
		PurchaseContinue.GetComponent<PopupOkay>().BackMenu = Tiles;
		PurchasePopUp.SetActive(true);
		
		if (NitroLvl < 2){
			NitroLvl = NitroLvl + 1;
			ObscuredPrefs.SetInt(CarName+"NitroLvl", NitroLvl);
		}
		
		
		if (NitroLvl == 2)
		{
			NitroMaxed.SetActive(true);
			if (CarStars < 5)
			{
				CarStars = CarStars + 1;
				ObscuredPrefs.SetInt(CarName+"CarStars", CarStars);
				for(var i = 0; i < Stars.Length; i++)
					Stars[i].GetComponent<UISprite>().color = StockColor;
				for(var x = 0; x < CarStars;x++)
					Stars[x].GetComponent<UISprite>().color = StarColor;
			}
		}
		
		for (var y = 0; y < NitroLvl;y++)
			NitroStars[y].GetComponent<UISprite>().color = StarColor;


		// PR rises by 6 to 14.
		CarPR = CarPR + Random.Range(6, 15);
		PRLabel.text = CarPR.ToString();
		ObscuredPrefs.SetInt(CarName+"CarPR", CarPR);
		
    }

}
