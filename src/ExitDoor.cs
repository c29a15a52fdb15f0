/*
 * When the object named Player enters this trigger while the level manager reports the happy face,
 * the door plays its animation, switches off its child blocking collider and plays sound index 3.
 */
using UnityEngine;

public class ExitDoor : MonoBehaviour {

	public Animation anim;
	public LevelManager levelMgr;
	private Collider obstacleCollider;
			
	// Use this for initialization
	void Start () {
		this.obstacleCollider = transform.FindChild("ObstacleCollider").collider;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.name == "Player" && levelMgr.GetPlayerFace() == (int)rotateCube.FACEINDEX.HAPPY)
		{
			anim.Play("C4D Animation Take");
			this.obstacleCollider.enabled = false;
			levelMgr.PlaySounds(3);
		}
	}
}
