/*
 * A quality-option button. After a sixth of the ButtonEffect clip length, it passes its index and
 * setting name to GetSetQuality.ChangeQuality.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ChangeQuality : MonoBehaviour {

	public int myIndex;
	public string mySetting = "Low";
	public GameObject ButtonEffect;
	public GetSetQuality getSet;
	public virtual IEnumerator OnClick ()
	{
		ButtonEffect.SetActive(true);
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6);
		getSet.ChangeQuality(myIndex, mySetting);
	}

}
