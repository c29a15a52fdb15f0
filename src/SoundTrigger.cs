/*
 * Plays LevelManager sound 0 when an object named "Player" enters this trigger. enableSound blocks
 * another play until that object leaves, so each visit plays the sound at most once.
 */
using UnityEngine;

public class SoundTrigger : MonoBehaviour {

    public LevelManager levelMgr;

    bool enableSound = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider collider)
    {
        if (collider.name == "Player" && enableSound)
        {
            levelMgr.PlaySounds(0);
            enableSound = false;
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.name == "Player")
        {
            Debug.Log("OntriggerExit");
            enableSound = true;
        }
    }
}
