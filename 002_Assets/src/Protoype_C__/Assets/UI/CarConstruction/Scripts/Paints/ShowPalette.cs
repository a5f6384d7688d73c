/*
 * Switches between two palettes when clicked. It hides the other palette, shows its own, sets the
 * shared title and tints both tab buttons. It also hides the apply button so that button does not
 * stay up across a palette switch.
 */
using UnityEngine;

public class ShowPalette : MonoBehaviour {
	
	public GameObject myPalette;
	
	public GameObject otherPalette;
	
	public UILabel Title;
	
	public string myTitle = "";
	
	public UISprite myButton;
	
	public Color SelectedColor;
	
	public UISprite OtherButton;
	
	public Color OtherColor;
	
	public GameObject ApplyButton;

	public virtual void OnClick () {
	
		otherPalette.SetActive(false);
		
		myPalette.SetActive(true);
		
		Title.text = myTitle;
		
		myButton.color = SelectedColor;

		// Hover, pressed and default colours are all set, so the tab keeps its tint while the
		// pointer is over it or pressing it.
		myButton.GetComponent<UIButton>().hover = SelectedColor;
		
		myButton.GetComponent<UIButton>().pressed = SelectedColor;
		
		myButton.GetComponent<UIButton>().defaultColor = SelectedColor;
		
		OtherButton.color = OtherColor;
		
		OtherButton.GetComponent<UIButton>().hover = OtherColor;
		
		OtherButton.GetComponent<UIButton>().pressed = OtherColor;
		
		OtherButton.GetComponent<UIButton>().defaultColor = OtherColor;
		
		ApplyButton.SetActive(false);

	}
}
