/*
 * Each clickable menu object carries this script, and OnMouseUp acts on that object's own name to
 * load the first level or to swap the menu and credits panels.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour {
	
	public GameObject mainmenu;
	public GameObject credits;
	public static int ENDGAME = 0;
			
	// Use this for initialization
	void Start () {
		Screen.showCursor = true;
		
		// ExitTrigger sets this to 1 before it loads Menu, so the credits show first. It is
		// cleared here so later visits open on the main menu.
		if(ENDGAME == 1)
		{
			ENDGAME = 0;
			mainmenu.SetActive(false);
			credits.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	void OnMouseUp()
	{
		if(this.name == "play")
		{
			Application.LoadLevel("Level1");
		}
		else if(this.name == "setting")
		{
		}
		else if(this.name == "credits")
		{
			mainmenu.SetActive(false);
			credits.SetActive(true);
		}
		else if(this.name == "back")
		{
			mainmenu.SetActive(true);
			credits.SetActive(false);
		}
	
		Debug.Log(this.name);
	}
}
