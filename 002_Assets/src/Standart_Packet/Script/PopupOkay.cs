/*
 * Okay button that reopens the menu behind a popup and hides the popup.
 */
using UnityEngine;

[System.Serializable]
public class PopupOkay : MonoBehaviour
{

	public GameObject MainPopUp;
		
	public GameObject BackMenu;
		
	
	public virtual void OnClick()
	{
		BackMenu.SetActive(true);
		MainPopUp.SetActive(false);
	}
}
