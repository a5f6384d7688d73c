/*
 * Plays police radio clips through this object's AudioSource and activates every CopCases object
 * on Awake. Chatter waits ten seconds and then plays a random FirstChatter clip, while NewChatter
 * plays one at once. The two roadblock calls and SecChatterCall each also start the notification
 * manager's CopsAvoided coroutine on this component.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CopsManager : MonoBehaviour {
	public GameObject[] CopCases;
	public AudioClip[] FirstChatter;
	public AudioClip LowRoadBlock;
	public AudioClip RoadBlock;
	public AudioClip SecChatter;
	public ShowNotification notificationManager;
	public virtual void Awake ()
	{
		for(int x = 0; x < CopCases.Length; x++){
			CopCases[x].SetActive(true);
		}
	}
	public virtual IEnumerator Chatter ()
	{
		yield return new WaitForSeconds(10);
		// The integer form of Random.Range excludes its upper bound, so any index from 0 to Length
		// minus 1 can come up. FirstChatter must not be empty.
		GetComponent<AudioSource>().PlayOneShot(FirstChatter[Random.Range(0, FirstChatter.Length)]);
	}
	public virtual void NewChatter ()
	{
		GetComponent<AudioSource>().PlayOneShot(FirstChatter[Random.Range(0, FirstChatter.Length)]);
	}
	public virtual void LowRoadBlocks ()
	{
		GetComponent<AudioSource>().PlayOneShot(LowRoadBlock);
		StartCoroutine(notificationManager.CopsAvoided());
	}
	public virtual void RequestRoadBlock ()
	{
		GetComponent<AudioSource>().PlayOneShot(RoadBlock);
		StartCoroutine(notificationManager.CopsAvoided());
	}
	public virtual void SecChatterCall ()
	{
		GetComponent<AudioSource>().PlayOneShot(SecChatter);
		StartCoroutine(notificationManager.CopsAvoided());
	}
}
