/*
 * Checks the connection by downloading from url. It colours the sprite and label as connected when
 * any bytes arrived and as not connected when none did. Either result schedules ReCheck, so the
 * check repeats every three seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CheckConnection : MonoBehaviour {
	public Color ConnectedColor;
	public Color DisconnectedColor;
	public bool isConnected;
	public UISprite ConenctedSprite;
	public UILabel ConnectedLabel;
	public string url = "http://google.com";
	public virtual void Start(){
		StartCoroutine(CheckConnectionStart());
	}
	public virtual IEnumerator CheckConnectionStart (){
		var www = new WWW(url);
		yield return www;
		// After the yield the request has finished, so exactly one of the two branches runs,
		// chosen by whether the byte count is above zero.
		if(www.isDone && www.bytesDownloaded > 0){
			ConenctedSprite.color = ConnectedColor;
			isConnected = true;
			ConnectedLabel.text = "Connected";
			StartCoroutine("ReCheck");
		}
		if(www.isDone && www.bytesDownloaded == 0){
			ConenctedSprite.color = DisconnectedColor;
			isConnected = false;
			ConnectedLabel.text = "Not Connected";
			StartCoroutine("ReCheck");
		}
	}
	public virtual IEnumerator ReCheck (){
		yield return new WaitForSeconds(3);
		StartCoroutine(CheckConnectionStart());
	}
}
