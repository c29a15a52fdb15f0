/*
 * A pickup. When the player touches it, it attaches to the hands at zero offset and turns off its
 * own collider so it cannot fire again. It then registers with Level1Manager and readies the
 * sensor.
 */
using UnityEngine;

public class GetObj : MonoBehaviour {
	
	public GameObject hands;
	public Level1Manager levelManager;
	public static string currentObject = string.Empty;
	public SecchioSensor sensor;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.name == "Player")
		{			
			transform.parent = hands.transform;
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
			gameObject.collider.enabled = false;
			levelManager.loadObj(this.gameObject);
			sensor.Ready(true);
		}
	}
}
