// Stand-in for Realistic Car Controller, a car-physics plug-in: plain, no physics. It keeps the
// settings the game gives a car and whether it can be driven; a host moves the cars itself.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool canControl = true;
	public float boostInput = 1f;
	public float maxspeed = 220f;
	public float engineTorque = 1500f;

	public void EnableControls() { canControl = true; }
	public void DisableControls() { canControl = false; }
}

public class RCC_Camera : MonoBehaviour
{
	public Transform playerCar;
}
