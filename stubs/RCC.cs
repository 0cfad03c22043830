// Stand-in for the Realistic Car Controller asset: the race camera's player car and the steering settings, as plain fields.
using UnityEngine;

public class RCC_Camera : MonoBehaviour { public Transform playerCar; }

public class RCC_Settings
{
	public static RCC_Settings Instance = new RCC_Settings();
	public bool useAccelerometerForSteering, useSteeringWheelForSteering;
}
