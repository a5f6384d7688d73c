/*
 * Draws a half-transparent red 0.3-unit cube 0.15 units above the object in the Scene view;
 * positionnumber is not read here.
 */
using UnityEngine;
using System;

[System.Serializable]
public class position_sensor : MonoBehaviour
{
	public int positionnumber;

	public virtual void Start()
	{
    }
	public virtual void Update()
	{
    }
	public virtual void OnDrawGizmos()
	{
		Gizmos.color = new Color(1F,0F,0F, 0.5F);
		Gizmos.DrawCube(new Vector3(	transform.position.x,  transform.position.y + 0.15f,  transform.position.z), new Vector3( 0.3F , 0.3F , 0.3F));
	}
}
