/*
 * Shows and sells one car part upgrade in the garage. OnEnable reads the current car's saved part
 * levels and the token balance. It then rolls a random stat bonus and a token price for whichever
 * part flag is set, and writes the current stat, the bonus and the balance to the labels.
 * BuyUpgrade spends that same rolled AddUp and UpgradePrice, so what is bought matches what was
 * shown. A fresh bonus is rolled on every enable, and upgradesManager must already hold CarName
 * and the stats, because OnEnable copies them straight away.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class GetUpgradeData : MonoBehaviour
{
    public UpgradesManager upgradesManager;
    public string CarName;

    /// <summary>
    /// Saved part levels, read per car under CarName plus the part name. Only zero versus non-zero
    /// matters here, and it picks the first-purchase price tier or the later one.
    /// </summary>
    private int EngineLvl;
    private int GearLvl;
    private int ECULvl;
    private int TurboLvl;
    private int WheelLvl;
    private int NitroLvl;

    /// <summary>
    /// Stat bonus rolled in OnEnable and passed unchanged to the matching upgradesManager call in
    /// BuyUpgrade.
    /// </summary>
    private int AddUp;

    /// <summary>
    /// Token cost: 1 when the part's level is 0 and 3 otherwise. If no part flag is set it keeps
    /// its previous value, which is zero on the first enable.
    /// </summary>
    private int UpgradePrice;

    [Header("My Specs")]
    public bool isEngine;
    public bool isGearBox;
    public bool isECU;
    public bool isTurbo;
    public bool isWheel;
    public bool isNitro;

    [Header("Get Car Data")]
    public int TopSpeed;
    public int Accel;
    public int Nitro;

    public int myTokens;

    [Header("Display Data")]
    public UILabel SpeedLabel;
    public UILabel AccelLabel;
    public UILabel NitroLabel;
    public UILabel AddLabel;
    public UILabel TokenLabel;
    public UILabel PurcahseToken;

    public GameObject ErrorPopUp;
    public GameObject ErrorContinue;

    public CreditManager creditManager;
    public SelectCar selectCar;

    void Start()
    {
        // Found by object name, so a scene object called CreditManager carrying that component
        // must exist before BuyUpgrade runs.
        creditManager = GameObject.Find("CreditManager").GetComponent<CreditManager>();
    }

    void OnEnable()
    {
        // The car name is copied from upgradesManager on every enable, so the prefs keys below
        // follow whichever car is current at that moment.
        CarName = upgradesManager.CarName;
        //Load Current Car Data from PlayerPrefs
        EngineLvl = ObscuredPrefs.GetInt(CarName + "EngineLvl");
        GearLvl = ObscuredPrefs.GetInt(CarName + "GearLvl");
        ECULvl = ObscuredPrefs.GetInt(CarName + "ECULvl");
        TurboLvl = ObscuredPrefs.GetInt(CarName + "TurboLvl");
        WheelLvl = ObscuredPrefs.GetInt(CarName + "WheelLvl");
        NitroLvl = ObscuredPrefs.GetInt(CarName + "NitroLvl");
        //Check for Available Tokens
        myTokens = ObscuredPrefs.GetInt("Token");

        //Check if upgrade is engine
        if (isEngine == true)
        {
            // Unity's integer Random.Range excludes its upper bound, so the first engine upgrade
            // adds 20 to 32 and later ones add 33 to 47.
            if (EngineLvl == 0)
            {
                AddUp = Random.Range(20, 33);
                UpgradePrice = 1;
            }
            else
            {
                AddUp = Random.Range(33, 48);
                UpgradePrice = 3;
            }

            // Engine and turbo refresh the top speed label, gearbox and wheel refresh
            // acceleration, and ECU and nitro refresh the nitro stat.
            TopSpeed = upgradesManager.TopSpeed;
            SpeedLabel.text = TopSpeed.ToString();

            AddLabel.text = "+ " + AddUp.ToString();
            // The bracketed hex code and [-] are NGUI colour markup, so only the token count
            // between them is coloured.
            TokenLabel.text = "YOU HAVE" + "[01841DFF] " + myTokens.ToString() + " [-]AVAILABLE TOKENS";
        }

        //Check if upgrade is gear box
        if (isGearBox == true)
        {
            if (GearLvl == 0)
            {
                AddUp = Random.Range(21, 38);
                UpgradePrice = 1;
            }
            else
            {
                AddUp = Random.Range(34, 50);
                UpgradePrice = 3;
            }

            Accel = upgradesManager.Accel;
            AccelLabel.text = Accel.ToString();

            AddLabel.text = "+ " + AddUp.ToString();
            TokenLabel.text = "YOU HAVE" + "[01841DFF] " + myTokens.ToString() + " [-]AVAILABLE TOKENS";
        }

        //Check if upgrade is ECU
        if (isECU == true)
        {
            // ECU's later tier is the widest, 34 to 54. When more than one flag is set, the last
            // matching block decides AddUp, UpgradePrice and the bonus label.
            if (ECULvl == 0)
            {
                AddUp = Random.Range(21, 33);
                UpgradePrice = 1;
            }
            else
            {
                AddUp = Random.Range(34, 55);
                UpgradePrice = 3;
            }

            Nitro = upgradesManager.Nitro;
            NitroLabel.text = Nitro.ToString();

            AddLabel.text = "+ " + AddUp.ToString();
            TokenLabel.text = "YOU HAVE" + "[01841DFF] " + myTokens.ToString() + " [-]AVAILABLE TOKENS";
        }

        //Check if upgrade is Turbo
        if (isTurbo == true)
        {
            if (TurboLvl == 0)
            {
                AddUp = Random.Range(20, 33);
                UpgradePrice = 1;
            }
            else
            {
                AddUp = Random.Range(34, 50);
                UpgradePrice = 3;
            }

            TopSpeed = upgradesManager.TopSpeed;
            SpeedLabel.text = TopSpeed.ToString();

            AddLabel.text = "+ " + AddUp.ToString();
            TokenLabel.text = "YOU HAVE" + "[01841DFF] " + myTokens.ToString() + " [-]AVAILABLE TOKENS";
        }

        //Check if upgrade is Wheel
        if (isWheel == true)
        {
            if (WheelLvl == 0)
            {
                AddUp = Random.Range(20, 33);
                UpgradePrice = 1;
            }
            else
            {
                AddUp = Random.Range(34, 50);
                UpgradePrice = 3;
            }

            Accel = upgradesManager.Accel;
            AccelLabel.text = Accel.ToString();

            AddLabel.text = "+ " + AddUp.ToString();
            TokenLabel.text = "YOU HAVE" + "[01841DFF] " + myTokens.ToString() + " [-]AVAILABLE TOKENS";
        }
        
        //Check if upgrade is Nitro
        if (isNitro == true)
        {
            if (NitroLvl == 0)
            {
                AddUp = Random.Range(20, 33);
                UpgradePrice = 1;
            }
            else
            {
                AddUp = Random.Range(34, 50);
                UpgradePrice = 3;
            }

            Nitro = upgradesManager.Nitro;
            NitroLabel.text = Nitro.ToString();

            AddLabel.text = "+ " + AddUp.ToString();
            TokenLabel.text = "YOU HAVE" + "[01841DFF] " + myTokens.ToString() + " [-]AVAILABLE TOKENS";
        }

        //Show Token Price
        PurcahseToken.text = UpgradePrice.ToString();
    }

    /// <summary>
    /// Example: with 3 tokens and a price of 3, the first click saves 0. A repeated click then
    /// reads 0 from prefs and goes to the error popup instead of buying again.
    /// </summary>
    public void BuyUpgrade()
    {
        //Check for tokens when clicking BUY button (to prevent multiple click bug)
        myTokens = ObscuredPrefs.GetInt("Token");

        //if has enough token
        if (UpgradePrice <= myTokens)
        {
            // UpgradePR is called both before and after the part is applied and the tokens are
            // deducted.
            selectCar.UpgradePR();
            if (isEngine == true)
            {
                upgradesManager.EngineUpgrades(AddUp, UpgradePrice);
                // Each branch applies the part through its own upgradesManager method, deducts the
                // price, saves the new balance under Token and has creditManager refresh the
                // credits.
                myTokens -= UpgradePrice;
                ObscuredPrefs.SetInt("Token", myTokens);
                creditManager.UpdateCredits();
                // hide this component's owner
                this.gameObject.SetActive(false);
            }

            // Deactivating the object does not end the method, so any later matching block and the
            // final UpgradePR call still run.
            if (isTurbo == true)
            {
                upgradesManager.TurboUpgrades(AddUp, UpgradePrice);
                myTokens -= UpgradePrice;
                ObscuredPrefs.SetInt("Token", myTokens);
                creditManager.UpdateCredits();
                // hide this component's owner
                this.gameObject.SetActive(false);
            }

            if (isGearBox == true)
            {
                upgradesManager.GearboxUpgrades(AddUp, UpgradePrice);
                myTokens -= UpgradePrice;
                ObscuredPrefs.SetInt("Token", myTokens);
                creditManager.UpdateCredits();
                // hide this component's owner
                this.gameObject.SetActive(false);
            }

            if (isWheel == true)
            {
                upgradesManager.WheelUpgrades(AddUp, UpgradePrice);
                myTokens -= UpgradePrice;
                ObscuredPrefs.SetInt("Token", myTokens);
                creditManager.UpdateCredits();
                // hide this component's owner
                this.gameObject.SetActive(false);
            }

            if (isECU == true)
            {
                upgradesManager.ECUUpgrades(AddUp, UpgradePrice);
                myTokens -= UpgradePrice;
                ObscuredPrefs.SetInt("Token", myTokens);
                creditManager.UpdateCredits();
                // hide this component's owner
                this.gameObject.SetActive(false);
            }

            if (isNitro == true)
            {
                upgradesManager.NitroUpgrades(AddUp, UpgradePrice);
                myTokens -= UpgradePrice;
                ObscuredPrefs.SetInt("Token", myTokens);
                creditManager.UpdateCredits();
                // hide this component's owner
                this.gameObject.SetActive(false);
            }
            selectCar.UpgradePR();
        }
        else
        //if doesn't has enough token
        {
            // Stores this panel as BackMenu on the PopupOkay of ErrorContinue before showing the
            // error popup. No tokens are spent on this path.
            ErrorContinue.GetComponent<PopupOkay>().BackMenu = this.gameObject;
            ErrorPopUp.SetActive(true);
        }
    }
}
