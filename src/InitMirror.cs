using UnityEngine;

public class InitMirror : MonoBehaviour {

	public MirrorTrigger mirrorTrigger;
	public GameObject playerPos;
	public Camera hiddenCamera;
	public float y_rotation = 0;
	
	// Use this for initialization
	void Start () {
		// Overwrites playerPos local rotation: pitch and roll become zero and only yaw is set.
		playerPos.transform.localEulerAngles = new Vector3(0, transform.rotation.eulerAngles.y + 90, 0);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
