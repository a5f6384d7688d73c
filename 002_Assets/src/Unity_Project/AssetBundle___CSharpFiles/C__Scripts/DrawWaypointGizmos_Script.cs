using UnityEngine;
using System;

[System.Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour
{   	
	// This part of the script creates a spherical gizmo to visualize where the waypoints are
	public virtual void OnDrawGizmos()
	{
		// The result includes this object's own transform, so the container also gets a sphere.
		Component[] debugwaypoints = gameObject.GetComponentsInChildren(typeof(Transform));
		
		foreach ( Transform waypoint in debugwaypoints)
		{
			Gizmos.DrawSphere(waypoint.position, 1);
			
		}
	}
}
