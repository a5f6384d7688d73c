/*
 * Button that plays an effect, waits briefly, then swaps the current chapter for the previous or
 * the next one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NextChapter : MonoBehaviour
{

	public GameObject MyChapter;

	public GameObject NextChapterObject;

	public GameObject PreviousChapter;

	public bool isPre;

	public GameObject ButtonEffect;
	
	
	public virtual IEnumerator OnClick()
	{
		ButtonEffect.SetActive(true);
		// Waits one sixth of the effect clip's length, so the swap happens while the effect is
		// still showing.
		yield return new WaitForSeconds(ButtonEffect.GetComponent<Animation>()["ButtonEffect"].length / 6);
		if (isPre) {
			PreviousChapter.SetActive(true);
			MyChapter.SetActive(false);
		} else {
			NextChapterObject.SetActive(true);
			MyChapter.SetActive(false);
		}
	}
}
