/*
 * While an object named "Player" is inside this trigger, calls Level1Manager.addWater every frame
 * as long as GetObj.currentObject is not empty. Each entry first calls resetWater.
 */
using UnityEngine;

public class WaterTrigger : MonoBehaviour {

    public bool nearRain = false;
    public Level1Manager levelManager;

    void Start()
    {

    }

    void Update()
    {
        if (nearRain)
        {
            if ( GetObj.currentObject != string.Empty )
            levelManager.addWater();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Player")
        {
            levelManager.resetWater();
            nearRain = true;
        }
        // Logs the name of every collider that enters, not only the player.
        Debug.Log(other.name);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "Player")
        {
            nearRain = false;
        }
    }
	
}
