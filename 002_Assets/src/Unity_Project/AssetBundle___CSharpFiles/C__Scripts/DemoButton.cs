/*
 * On click, activates NextMenu, or MyMenu when isBack is set; it deactivates no menu itself.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DemoButton : MonoBehaviour
{
	public bool isBack;
	public GameObject NextMenu;
	public GameObject MyMenu;
	
	public virtual void Start()
	{
    }
	public virtual void OnClick()
	{
		if (!isBack) NextMenu.SetActive(true);
		else MyMenu.SetActive(true);
	}
}
