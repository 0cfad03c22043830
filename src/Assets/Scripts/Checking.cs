/*
 * Handles this object's trigger contacts by tag and reports outcomes through static fields that
 * Level_Loading.Update polls. LevelCompleteCheck and LevelFail switch to 1 in their zones, and
 * lives drops by one at each DumDum or DumDum1 obstacle. Other tags release the drum stacks or
 * show an instruction panel, which OffPanels later hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class Checking : MonoBehaviour {
    public static int LevelFail;
    
    public Text Lifes;
    public GameObject GlassPanel;
    public GameObject Instruction;
    public static int lives;
    // Use this for initialization
    void Start()
    {
         // Statics keep their values across scene reloads, so Start resets them; with 2 lives, two
         // obstacle hits reach the zero that ends the level.
         lives = 2;
         LevelCompleteCheck = 0;
        LevelFail = 0;
    }
    // Update is called once per frame
    void Update () {
		
	}
    public static int LevelCompleteCheck = 0;
    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Drums"))
        {               
              // Turns off kinematic mode on the first four children of both Stunts/Drums and
              // Stunts/Drums1, so physics can knock them over.
              for (int i = 0; i < 4; i++)
              {
                  GameObject.Find("Stunts").transform.Find("Drums").transform.GetChild(i).GetComponentInChildren<Rigidbody>().isKinematic = false;
                  GameObject.Find("Stunts").transform.Find("Drums1").transform.GetChild(i).GetComponentInChildren<Rigidbody>().isKinematic = false;
              }
         }
        if (other.CompareTag("LevelComplete"))
        {
            print("dsGSSG");
            LevelCompleteCheck = 1;
        }
        if (other.CompareTag("Instruction"))
        {
            Instruction.SetActive(true);
            // Invoke runs on scaled time, so a pause delays the hide.
            Invoke("OffPanels", 4);

        }
        if (other.CompareTag("LevelFail"))
        {
            print("Faillllllllllllllllllllllllllllllllllllll");
            LevelFail = 1;
        }
        if (other.CompareTag("DumDum"))
        {
            // Deactivating the obstacle that was hit stops it from triggering again and costing
            // another life.
            GameObject.Find("Stunts").transform.FindChild("DumDum").transform.gameObject.SetActive(false);
            GlassPanel.SetActive(true);
            lives--;
            Lifes.text = "Lifes: " + lives.ToString();
            Invoke("OffPanels", 2);


        }
        if (other.CompareTag("DumDum1"))
        {
            GameObject.Find("Stunts").transform.FindChild("DumDum1").transform.gameObject.SetActive(false);
            GlassPanel.SetActive(true);
            lives--;
            Lifes.text = "Lifes: " + lives.ToString();
            Invoke("OffPanels", 2);


        }
    }
    public void OffPanels()
    {
        GlassPanel.SetActive(false);
        Instruction.SetActive(false);
    }
}
