/*
 * Forwards the click to BuyNow on the parent's BuyBluePrints component.
 */
using UnityEngine;

[System.Serializable]
public class PurchaseBluePrint : MonoBehaviour
{

	public GameObject myParent;
	
	
	public virtual void OnClick() => myParent.GetComponent<BuyBluePrints>().BuyNow();
}
