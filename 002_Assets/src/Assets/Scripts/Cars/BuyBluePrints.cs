/*
 * Shows how many blueprints of one car the player has collected and lets them buy one more with
 * gold or cash, saving the counts and balances through ObscuredPrefs under keys built from
 * CarName. OnEnable loads the saved total and found count and sets the label and base color.
 * OnClick prepares the buy button with the price and currency icon. BuyNow checks the balance,
 * adds a blueprint, deducts the price, refreshes credits on the scene's CreditManager object, and
 * swaps MyMain for a success or error popup that returns to MyMain.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class BuyBluePrints : MonoBehaviour
{
    public string CarName;
    public int CarIndex;
    public int TotalBluePrints;
    public int BluePrintsFound;
    public UILabel BluePrintsLabel;
    public bool built;
    public bool NotAvailable;
    public GameObject BuyButton;
    public int Price;
    public UILabel PriceLabel;
    public bool isPro;
    public UISprite Base;
    public Color FoundColor;
    public Color DefaultColor;
    public GameObject GoldIcon;
    public GameObject CashIcon;
    public GameObject creditManager;
    public int myGold;
    public int myMoney;
    public GameObject PurchasePopUp;
    public GameObject PurchaseDone;
    public GameObject ErrorPopUp;
    public GameObject ErrorContinue;
    public GameObject MyMain;

    public virtual void OnEnable()
    {
        creditManager = GameObject.Find("CreditManager");
        // On the first enable the inspector total is saved; after that, the saved total replaces
        // the inspector value.
        if (!ObscuredPrefs.HasKey(CarName + "TotalBluePrints"))
            ObscuredPrefs.SetInt(CarName + "TotalBluePrints", TotalBluePrints);
        else
            TotalBluePrints = ObscuredPrefs.GetInt(CarName + "TotalBluePrints");
        // The found count and label are refreshed only when a key named exactly CarName exists;
        // otherwise the inspector values stay.
        if (ObscuredPrefs.HasKey(CarName))
        {
            BluePrintsFound = ObscuredPrefs.GetInt(CarName + "BluePrints");
            // A found count above the total matches neither branch, so the label and color stay
            // unchanged.
            if (BluePrintsFound == TotalBluePrints)
            {
                BluePrintsLabel.text = "Car Owned";
                // OnClick reads this flag and leaves the buy button hidden.
                NotAvailable = true;
                Base.color = DefaultColor;
            }
            else if (BluePrintsFound < TotalBluePrints)
            {
                BluePrintsLabel.text = BluePrintsFound + "/" + TotalBluePrints;
                Base.color = FoundColor;
            }
        }
    }

    public virtual void OnClick()
    {
        // The button is hidden first so that it stays hidden for an owned car and is shown again
        // only with fresh price and icon settings.
        BuyButton.SetActive(false);
        if (!NotAvailable)
        {
            // Gives the button's PurchaseBluePrint a reference back to this object.
            BuyButton.GetComponent<PurchaseBluePrint>().myParent = gameObject;
            if (isPro)
            {
                GoldIcon.SetActive(true);
                CashIcon.SetActive(false);
                PriceLabel.text = Price.ToString();
            }
            else
            {
                GoldIcon.SetActive(false);
                CashIcon.SetActive(true);
                PriceLabel.text = Price.ToString();
            }
            BuyButton.SetActive(true);
        }
    }

    public virtual void BuyNow()
    {
        if (isPro)
        {
            myGold = ObscuredPrefs.GetInt("Gold");
            // For example, with Price 50 and Gold 120, the saved gold becomes 70 and the found
            // count goes up by one, but only while it is below the total.
            if (myGold >= Price)
            {
                if (BluePrintsFound < TotalBluePrints)
                {
                    BluePrintsFound += 1;
                    ObscuredPrefs.SetInt(CarName + "BluePrints", BluePrintsFound);
                }
                ObscuredPrefs.SetInt("Gold", myGold - Price);
                creditManager.GetComponent<CreditManager>().UpdateCredits();
                PurchaseDone.GetComponent<PopupOkay>().BackMenu = MyMain;
                PurchasePopUp.SetActive(true);
                MyMain.SetActive(false);
            }
            else
            {
                // Both popups get MyMain as their return menu, because MyMain is hidden while they
                // show.
                ErrorContinue.GetComponent<PopupOkay>().BackMenu=MyMain;
                ErrorPopUp.SetActive(true);
                MyMain.SetActive(false);
            }
        }
        else
        {
            myMoney = ObscuredPrefs.GetInt("Money");
            if (myMoney >= Price)
            {
                if (BluePrintsFound < TotalBluePrints)
                {
                    BluePrintsFound += 1;
                    ObscuredPrefs.SetInt(CarName + "BluePrints", BluePrintsFound);
                }
                ObscuredPrefs.SetInt("Money", myMoney - Price);
                creditManager.GetComponent<CreditManager>().UpdateCredits();
                PurchaseDone.GetComponent<PopupOkay>().BackMenu = MyMain;
                PurchasePopUp.SetActive(true);
                MyMain.SetActive(false);
            }
            else
            {
                ErrorContinue.GetComponent<PopupOkay>().BackMenu=MyMain;
                ErrorPopUp.SetActive(true);
                MyMain.SetActive(false);
            }
        }
    }
}
