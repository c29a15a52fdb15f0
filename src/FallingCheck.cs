/*
 * Compares the head object's height with the floor plane every frame. Ten units below plays the
 * fall sound once, and twenty units below calls the level manager's game over.
 */
using UnityEngine;

public class FallingCheck : MonoBehaviour {

	private GameObject m_floor = null;
	private GameObject m_head = null;
	public LevelManager levelManager;
	private bool fallSound;
	
	// Use this for initialization
	void Start () {	
		m_floor = GameObject.Find("Plane");
		m_head = GameObject.Find("Testa");	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(m_head.transform.position.y < m_floor.transform.position.y - 10 && ! fallSound)
		{
			levelManager.PlaySounds(1);
			fallSound = true;
		}
		
		if(m_head.transform.position.y < m_floor.transform.position.y - 20)
		{
			levelManager.OnGameOver();
			// Clearing the flag re-arms the fall sound for the next fall.
			fallSound = false;
		}
		
	}
}
