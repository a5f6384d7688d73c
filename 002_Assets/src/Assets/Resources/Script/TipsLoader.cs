/*
 * Shows one tip, picked at random from Tips, in myLabel on start.
 */
using UnityEngine;

public class TipsLoader : MonoBehaviour {
	public UILabel myLabel;
	public string[] Tips;


	public virtual void  Start (){
		// The int overload of Random.Range excludes its upper bound, so x stays in 0 to Length-1.
		int x = Random.Range(0, Tips.Length);
		myLabel.text = Tips[x];
	}
}
