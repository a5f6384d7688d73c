/*
 * Plays a reveal sequence each time the object is enabled. A loader shows for 2.7 seconds while
 * CarManager shows the current car, then each camera clip in CamAnims plays under a black fade-in.
 * RevealCarNow starts FadeOut, and FadeOut asks for RevealCarNow again through SendMessage with
 * the next index, until the last index is reached.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarReveal : MonoBehaviour {
	public string[] CamAnims;
	public GameObject BlackFade;
	public float FadeSpeed;
	private int i = 0;
	public GameObject Loader;
	public CarManager carManager;
	public GameObject ContinueButton;
	public virtual void OnEnable ()
	{
		// Setting the index back to zero makes a re-enable start again from the first clip.
		i = 0;
		BlackFade.SetActive(false);
		ContinueButton.SetActive(false);
		Loader.SetActive(true);
		StartCoroutine(FakeLoader());
	}

	public virtual void FadeIn ()
	{
		BlackFade.GetComponent<Animation>()["BlackFade"].speed = FadeSpeed;

		BlackFade.GetComponent<Animation>().Play("BlackFade");
	}

	public virtual IEnumerator FadeOut ()
	{
		// Starting at normalized time 1 with negative speed plays the BlackFade clip backwards.
		BlackFade.GetComponent<Animation>()["BlackFade"].normalizedTime = 1;
		BlackFade.GetComponent<Animation>()["BlackFade"].speed = -FadeSpeed;
		
		BlackFade.GetComponent<Animation>().Play("BlackFade");
		yield return new WaitForSeconds(BlackFade.GetComponent<Animation>()["BlackFade"].length);
		if(i < CamAnims.Length - 1){
			i++;
			Debug.Log(i);
			this.gameObject.SendMessage("RevealCarNow");
		}
	}
	public virtual IEnumerator RevealCarNow (){
		FadeIn();
		Camera.main.GetComponent<Animation>().Play(CamAnims[i]);
		// The fade-out starts 0.3 seconds before the camera clip ends. Index 4 skips the fade-out,
		// and index 3 also shows the continue button.
		yield return new WaitForSeconds(Camera.main.GetComponent<Animation>()[CamAnims[i]].length - .3f);
		if(i != 4)
			StartCoroutine(FadeOut());
		if(i == 3)
			ContinueButton.SetActive(true);
	
			
	}
	public virtual IEnumerator FakeLoader (){
		carManager.ShowCar();
		yield return new WaitForSeconds(2.7f);
		Loader.SetActive(false);
		BlackFade.SetActive(true);
		StartCoroutine(RevealCarNow());
	}

}
