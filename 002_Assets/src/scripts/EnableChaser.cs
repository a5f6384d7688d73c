/*
 * Outside Delivery mode, activates every object in myCops five seconds after start; in Delivery
 * mode they are left as they are.
 */
using UnityEngine;
using System.Collections;

public class EnableChaser : MonoBehaviour 
{
    public GameObject[] myCops;
    public GameObject CopEffect;
    public string Anim;
    public bool isDay;
    // Use this for initialization
    public void Start()
    {
        if (GameManager.GameType != "Delivery")
       StartCoroutine(EnableCops());
    }

	public IEnumerator EnableCops () 
	{
        yield return new WaitForSeconds(5);
        for (int i = 0; i < myCops.Length; i++)
            myCops[i].SetActive(true);
    }
}
