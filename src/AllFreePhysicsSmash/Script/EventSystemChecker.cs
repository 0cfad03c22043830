using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Event system checker.
/// This script always checks the existence of the Event system
/// of the scene and creates one if there is no one.
/// 
/// This script is supposed to be attached to the Canvas game object.
/// </summary>
public class EventSystemChecker : MonoBehaviour {

    void Awake(){
        // Runs in Awake so UI input has an EventSystem from the first frame. An existing one
        // anywhere in the scene is reused, and only one is ever created here.
        if (!FindObjectOfType<EventSystem> ()) {
            GameObject eventSystem = new GameObject ("EventSystem");
            eventSystem.AddComponent<EventSystem> ();
            eventSystem.AddComponent<StandaloneInputModule> ().forceModuleActive = true;
        }
    }


}
