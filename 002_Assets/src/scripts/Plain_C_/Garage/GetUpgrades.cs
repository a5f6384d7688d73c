/*
 * Sets up a race's result when the scene loads. Awake adds the player's saved PR above stock to
 * the car's top speed. It then decides whether the player is meant to win and sets the enemy's top
 * speed around the player's speed, and on a loss its torque as well.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class GetUpgrades : MonoBehaviour
{
    public string CarName;
    public int NosLvl;
    public int CarPR;
    public int StockPR;
    public int CarSpeed;

    public bool isWin;
    private int WinStatus;

    public RCC_CarControllerV3 Enemy;
    private int EnemySpeed;
    public CarActivator EnemyActivator;
    public int EnemyPR;

    void Awake()
    {
        // The enemy comes from the activator's car list at the static EnemyIndex, so that index
        // must be set before this Awake runs.
        Enemy = EnemyActivator.Cars[CarActivator.EnemyIndex].GetComponent<RCC_CarControllerV3>();

        //Set Enemy PR
        EnemyPR = GameManager.EnemyPR;

        //Get Player Car PR
        if (ObscuredPrefs.HasKey(CarName + "NitroLvl")) {
            NosLvl = ObscuredPrefs.GetInt(CarName + "NitroLvl");
            CarPR = ObscuredPrefs.GetInt(CarName + "CarPR");
        }

        // This line settles CarPR, falling back to StockPR when nothing is saved.
        if (ObscuredPrefs.HasKey(CarName + "CarPR")) CarPR = ObscuredPrefs.GetInt(CarName + "CarPR");
        else CarPR = StockPR;

        //Set Player Car Speed
        int bonusSpeed = CarPR - StockPR;
        CarSpeed = (int)GetComponent<RCC_CarControllerV3>().maxspeed;
        CarSpeed += bonusSpeed;
        GetComponent<RCC_CarControllerV3>().maxspeed = CarSpeed;

        //Get Win Conditions
        if (GameManager.GameType == "Welcome") WinStatus = 2;
        else if (CarPR > EnemyPR) WinStatus = 2;
        else WinStatus = 0;

        if (WinStatus == 0 || WinStatus == 4 || WinStatus == 7 || WinStatus == 8 || WinStatus == 13 || WinStatus == 18 || WinStatus == 22 || WinStatus == 25)
        {
            isWin = false;
            // On a loss the enemy gets 80 to 119 more top speed than the player.
            EnemySpeed = CarSpeed + Random.Range(80, 120);
            Enemy.GetComponent<RCC_CarControllerV3>().engineTorque = 2200;
            Enemy.GetComponent<RCC_CarControllerV3>().maxspeed = EnemySpeed;
        }
        else
        {
            isWin = true;
            if (GameManager.GameType == "Welcome") EnemySpeed = CarSpeed - 80;
            else EnemySpeed = CarSpeed - Random.Range(7, 15);
            Enemy.GetComponent<RCC_CarControllerV3>().maxspeed = EnemySpeed;
        }
    }
}
