/*
 * Holds one serialized whole number, myWayPoint, and has no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class PercentageCalculate : MonoBehaviour {
	public int myWayPoint;
}
