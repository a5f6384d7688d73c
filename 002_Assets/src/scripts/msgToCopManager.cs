/*
 * Acts as a trigger zone: when the player's car enters, it sends the configured message to the cop
 * manager, can switch on the chaser car's controller, and then removes itself one second later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class msgToCopManager : MonoBehaviour
{
    public msgToCopManager()
    {
        Msg = string.Empty;
    }

    public GameObject copManager;
    public string Msg;
    public GameObject Chaser;
    public bool isOnce;

    public virtual void Start()
    {
    }

    public virtual IEnumerator OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag == "PlayerCar")
        {
            copManager.SendMessage(Msg);
            if (isOnce)
            {
                Chaser.GetComponent<RCC_CarControllerV3>().enabled = true;
                Chaser.GetComponent<RCC_CarControllerV3>().EnableControls();
            }

            // Unity runs this IEnumerator trigger handler as a coroutine, so the wait does not
            // stall the frame.
            yield return new WaitForSeconds(1);
            Destroy(gameObject);
        }
    }
}
