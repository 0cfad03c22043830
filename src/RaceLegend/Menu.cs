using UnityEngine;

/// <summary>
/// CAr indexes the five cars Race makes, so 0 to 4 there.
/// </summary>
public class Menu : MonoBehaviour {
	// set by the menu scene's buttons, read by the race scene
	public static int CAr, Level_No, Freemode;
}
