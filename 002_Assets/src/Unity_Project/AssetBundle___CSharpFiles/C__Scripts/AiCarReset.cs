/*
 * Keeps a car circling a loop of waypoints and puts it back on the track when it stalls or turns
 * the wrong way. Start collects the container's child transforms and, after 15 seconds, starts the
 * stall check. Update advances the waypoint index each frame and compares the car's heading with
 * the last passed waypoint. AutoReset samples the position, waits 3 seconds and resets if nothing
 * changed; either way it reschedules itself, so the check runs as an endless chain. The reset flag
 * pauses stall resets while a wrong-way reset is waiting.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[System.Serializable]
public class AiCarReset : MonoBehaviour
{
	public GameObject waypointContainer;
	
	private Transform[] waypoints;
	private int currentWaypoint = 0;
	
	public Transform wayPoint;
	public int myWayPoint = 0;
	public float dist = 5;
	
	bool reset = true;
	public int mag;
	public int MaxAngle = 90;
	public int angle;
	public virtual void Start()
	{
		waypointContainer = GameObject.Find("WayPoint Container");
		GetWaypoints();
		StartCoroutine(StartReset());
	}
	public virtual void Update()
	{
		NavigateTowardsWaypoint();
		angle = (int)Vector3.Angle(wayPoint.transform.forward, transform.forward);
		// reset is false during WrongWayReset's wait, so this starts one coroutine instead of one
		// per frame; a car facing straight backward gives 180 > 90.
		if (angle > MaxAngle && reset) StartCoroutine(WrongWayReset());
	}
	public virtual void GetWaypoints()
	{
		Transform[] possibleWaypoints = waypointContainer.GetComponentsInChildren<Transform>();
		
		// GetComponentsInChildren also returns the container itself, which the loop skips, hence
		// one slot fewer.
		waypoints = new Transform[possibleWaypoints.Length - 1];
		int i = 0;

		foreach (Transform possibleWaypoint in possibleWaypoints)
		{
			if ( possibleWaypoint != waypointContainer.transform)
			{
				waypoints[ i ] = possibleWaypoint;
				i++;
			}
		}
		
	}

	public virtual void NavigateTowardsWaypoint()
	{
		// Using the car's own height makes this a horizontal distance in local space.
		Vector3 nextwaypoint = transform.InverseTransformPoint( new Vector3( waypoints[ currentWaypoint ].position.x, transform.position.y, waypoints[ currentWaypoint ].position.z));
		// wayPoint is the previously reached waypoint, used as respawn pose and heading reference.
		if (currentWaypoint > 0 ) wayPoint = waypoints[ currentWaypoint -1 ];
		else wayPoint = waypoints[ currentWaypoint ];
		if (nextwaypoint.magnitude < dist)
		{
			currentWaypoint = currentWaypoint + 1;
			myWayPoint = myWayPoint + 1;
			if (currentWaypoint >= waypoints.Length )
			{
				currentWaypoint = 0;
			}
		}
	}
	
	public virtual void ResetCar()
	{
		Debug.Log("AI_CarReset");
		transform.position = wayPoint.position;
		transform.rotation = wayPoint.rotation;

		if (reset) CheckReset();
	}
	public virtual IEnumerator AutoReset(Vector3 mypos)
	{
		// Truncating means movement within one unit counts as stalled, e.g. x 10.2 then 10.9 both
		// give 10.
		int x = (int)mypos.x;
		int y = (int)mypos.y;
		int z = (int)mypos.z;
		yield return new WaitForSeconds(3);
		int Newx = (int)transform.position.x;
		int Newy = (int)transform.position.y;
		int Newz = (int)transform.position.z;
		if (x == Newx && y == Newy && z == Newz && reset) ResetCar();
		else CheckReset();
	}
	public virtual void CheckReset()
	{
		StartCoroutine(AutoReset(transform.position));
	}
	public virtual IEnumerator StartReset()
	{
		yield return new WaitForSeconds(15);
		StartCoroutine(AutoReset(transform.position));
	}
	public virtual IEnumerator WrongWayReset()
	{
		reset = false;
		yield return new WaitForSeconds(2);
		ResetCar();
		reset = true;
	}
}
