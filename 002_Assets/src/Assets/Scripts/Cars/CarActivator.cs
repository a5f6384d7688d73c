/*
 * On Awake, activates one entry of Cars, chosen by the static PlayerIndex, or by EnemyIndex for AI
 * in the listed game types.
 */
using System;
using UnityEngine;

[Serializable]
public class CarActivator : MonoBehaviour
{
    public GameObject[] Cars;
    [NonSerialized]
    public static int PlayerIndex;
    [NonSerialized]
    public static int EnemyIndex;
    public bool isAI;

    public virtual void Awake()
    {
        if (isAI)
        {
            // In other game types no AI car is activated.
            if (GameManager.GameType == "Mission" || GameManager.GameType == "Multiplayer" || GameManager.GameType == "Welcome")
                Cars[EnemyIndex].SetActive(true);
        }
        else
        {
            Cars[PlayerIndex].SetActive(true);
        }
    }
}
