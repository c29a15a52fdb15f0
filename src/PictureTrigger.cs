/*
 * Calls Level1Manager.gotoSad once each time an object named "Player" enters this trigger. The sad
 * flag blocks repeats while the player stays inside, and leaving clears it so the next visit fires
 * again.
 */
using UnityEngine;

public class PictureTrigger : MonoBehaviour {

    public bool nearPicture = false;
    public Level1Manager levelManager;
    bool sad = false;

    void Start()
    {

    }

    void Update()
    {
        if (nearPicture)
        {
            if (!sad)
            {
                levelManager.gotoSad();
            }
            sad = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Player")
        {
            nearPicture = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "Player")
        {
            nearPicture = false;
            sad = false;
        }
    }
}
