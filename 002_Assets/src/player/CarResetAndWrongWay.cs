/*
 * Tracks the car along a loop of waypoints taken from the children of the "WayPoint Container"
 * object, shows a wrong-way HUD when the car faces away from the last waypoint passed, and can put
 * the car back on that waypoint. Start finds the container and caches its children. Each Update
 * first advances the waypoint index, which sets wayPoint, and only then reads wayPoint to measure
 * the angle. ResetCar moves the car onto wayPoint and then blocks further resets for four seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarResetAndWrongWay : MonoBehaviour {
	public GameObject waypointContainer;
	private Transform[] waypoints;
	private int currentWaypoint = 0;
	public Transform wayPoint;
	public int myWayPoint;
	public float dist = 5;

	public int angle;
	public GameObject WrongWayHUD;
	private bool reset = true;

	[SerializeField]
	public int mag;
	[SerializeField] public int MaxAngle = 90;
	public virtual void Start () {
		waypointContainer = GameObject.Find("WayPoint Container");
		GetWaypoints();
	}

	// Update is called once per frame
	public virtual void Update () {
		NavigateTowardsWaypoint();
		// Angle between the car's forward direction and that waypoint's forward direction, in
		// whole degrees; anything above MaxAngle (default 90) counts as wrong way.
		angle = (int)Vector3.Angle(wayPoint.transform.forward, this.transform.forward);

		if(angle > MaxAngle){
			WrongWayHUD.SetActive(true);
		}else{
			WrongWayHUD.SetActive(false);
		}
		// myWayPoint never wraps back to zero, so the count handed on keeps growing across laps.
		GetComponent<PercentageCalculate>().myWayPoint = myWayPoint;
	}

	public virtual void GetWaypoints (){
		Transform[] pathTranforms = waypointContainer.GetComponentsInChildren<Transform>();
		// One less than found, because GetComponentsInChildren also returns the container's own
		// transform, which the loop skips.
		waypoints = new Transform[pathTranforms.Length - 1];
		
		int i = 0;
		foreach(Transform pathTransform in pathTranforms){
			if(pathTransform != waypointContainer.transform){
				waypoints[i] = pathTransform;
				i++;
			}
		}
	}
	
	public virtual void NavigateTowardsWaypoint (){
		// The target is flattened to the car's own height, so only horizontal distance in the
		// car's local space is measured.
		Vector3 relativePosition = transform.InverseTransformPoint(new Vector3(waypoints[currentWaypoint].position.x, transform.position.y, waypoints[currentWaypoint].position.z));
		if(currentWaypoint > 0){
			wayPoint = waypoints[currentWaypoint-1];
		}else {
			wayPoint = waypoints[currentWaypoint];
		}
		mag = (int)relativePosition.magnitude;

		// Within dist (default 5) the waypoint counts as reached. With 10 waypoints, after one lap
		// currentWaypoint has wrapped to 0 while myWayPoint is 10.
		if(relativePosition.magnitude < dist){
			currentWaypoint ++;
			myWayPoint ++;
			if(currentWaypoint >= waypoints.Length){
				currentWaypoint = 0;
			}
		}
	}
	public virtual void ResetCar(){
		if(reset){

			transform.position = wayPoint.position;
			transform.rotation = wayPoint.rotation;
			reset = false;
			StartCoroutine(Reset());
		}
	}

	public virtual IEnumerator Reset(){
		yield return new WaitForSeconds(4);
		reset=true;
	}
}
