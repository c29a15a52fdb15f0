/*
 * While the player is inside this trigger, every frame drains the level's water through subWater.
 * Entering also zeroes the shared water timer, so draining starts from the beginning.
 */
using UnityEngine;

public class FireTrigger : MonoBehaviour {
	
	public bool nearFire = false;
	public Level1Manager levelManager;
			
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(nearFire)
		{
			levelManager.subWater();
		}
	}
	
	void LateUpdate () {	
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.name == "Player")
		{
			levelManager.resetWater();
			nearFire = true;
		}
	}
	
	void OnTriggerExit (Collider other) {
		if(other.name == "Player")
		{
			nearFire = false;
		}
	}
}
