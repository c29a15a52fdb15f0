using UnityEngine;

public class ExitTrigger : MonoBehaviour {
	
		
	public string nextLevel;
	public LevelManager levelManager;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.name == "Player")
		{
			if (nextLevel == "Menu") {
				// Static flag survives the scene load so the menu's GUIManager shows credits
				// instead of the main menu.
				GUIManager.ENDGAME = 1;
			}
			Application.LoadLevel(nextLevel);
		}
	}
}
