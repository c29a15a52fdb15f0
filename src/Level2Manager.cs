/*
 * Runs level two on top of LevelManager. When the face cube finishes rotating, the new face
 * reshapes the stage before the shared world change. Angry shows the invisible walls and turns off
 * Tappo's collider, paranoid hides the hole plane, and sad turns off the automatic doors'
 * colliders; every other face reverses each of these. The angry timer and checkpoint respawn work
 * as in level one.
 */
using UnityEngine;

public class Level2Manager : LevelManager {

	public rotateCube face;
	public rotateCube body;
	public rotateCube legs;
	
	private GameObject m_holePlane;
	private GameObject m_tappo;
	
	private MeshRenderer[] m_wallsMeshes;
	private Collider[] m_automaticDoors;
	public Animation[] AnimatedDoors;
	
	private int m_startFace = (int)rotateCube.FACEINDEX.HAPPY;
	
	public CharacterMotor PlayerMotor;
	
	private void EnableInvisibleWalls(bool enable)
	{
		if(m_wallsMeshes != null)
		{
			foreach (MeshRenderer item in m_wallsMeshes) {
				item.enabled = enable;
			}
		}
	}
	
	private void EnableHoles(bool enable)
	{
		// Enabling holes hides the hole plane's mesh, and disabling them shows it again.
		m_holePlane.GetComponent<MeshRenderer>().enabled = !enable;
	}
	
	private void EnableDoors(bool enable)
	{
		if(m_automaticDoors != null)
		{
			foreach (Collider item in m_automaticDoors) {
				// Enabling doors switches off every collider under DoorsStage, so the doors no
				// longer block.
				item.enabled = !enable;
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		
		Init();
		m_currentFace = (int)rotateCube.FACEINDEX.HAPPY;
		face.endRotationDelegate = this.endRotationFace;
		body.endRotationDelegate = this.endRotationBody;
		legs.endRotationDelegate = this.endRotationLegs;
		
		GameObject invisibleStage = GameObject.Find("InvisibleStage");
		GameObject doorsStage = GameObject.Find("DoorsStage");
		m_holePlane = GameObject.Find("HolePlane");
		m_tappo = GameObject.Find("Tappo");

		// These arrays are collected once here. The walls start hidden, and each later face change
		// toggles the cached arrays.
		m_wallsMeshes = invisibleStage.GetComponentsInChildren<MeshRenderer>();
		m_automaticDoors = doorsStage.GetComponentsInChildren<Collider>();
		
		EnableInvisibleWalls(false);
		
		m_playerStartPos = Player.transform.position;
		
		foreach (Animation anim in AnimatedDoors) {
			// Every animation in AnimatedDoors needs a clip named Loop, which is played at four
			// times its normal speed.
			anim["Loop"].speed = 4;
		}
		
		changeMusic((int)rotateCube.FACEINDEX.HAPPY);
		changeColor((int)rotateCube.FACEINDEX.HAPPY);
	}
	
	// Update is called once per frame
	void Update () {
		CheckExitCommand();
		
		// Near a mirror, OnMirrorLock has already disabled jumping, so it is left alone here.
		if(!m_playerNearMirror)
		{
			if(m_currentFace == (int)rotateCube.FACEINDEX.HAPPY)
			{
				PlayerMotor.jumping.enabled = true;
			}
			else
			{
				PlayerMotor.jumping.enabled = false;
			}
		}
		
		if (m_currentFace == (int)rotateCube.FACEINDEX.ANGRY)
		{
			// The count resets on any other face, so the player must stay angry for the full
			// AngryTimer to lose.
			m_dTime += Time.deltaTime;
			if (m_dTime >= AngryTimer)
			{
				OnGameOver();
				m_dTime = 0;
			}
		}
		else
		{
			m_dTime = 0;
		}
	}
	
	public void  endRotationFace ( int  face  ){
		m_currentFace = face;
		if(face == (int)rotateCube.FACEINDEX.ANGRY)
		{
			EnableInvisibleWalls(true);
			m_tappo.collider.enabled = false;
		}	
		else
		{
			EnableInvisibleWalls(false);
			m_tappo.collider.enabled = true;
		}	
		
		if(face == (int)rotateCube.FACEINDEX.PARANOID)
		{
			EnableHoles(true);
		}
		else
		{
			EnableHoles(false);
		}
		
		if(face == (int)rotateCube.FACEINDEX.SAD)
		{
			EnableDoors(true);
		}
		else
		{
			EnableDoors(false);
		}
		
		changeWorld(face);
	}
	
	public void  endRotationBody ( int  face  ){
		
	}
	
	public void  endRotationLegs ( int  face  ){
			
	}
	
	override public void OnGameOver()
	{
		base.OnGameOver();
		if(m_checkPoints.Count > 0)
		{
			Player.transform.position = m_checkPoints[m_checkPoints.Count -1].pos;
			Player.transform.localEulerAngles = m_checkPoints[m_checkPoints.Count -1].rot;
		}
		else
		{
			Player.transform.position = m_playerStartPos;
		}
			
		// Holes are switched back off here because the face returns to m_startFace.
		EnableHoles(false);
		m_currentFace = m_startFace;
		face.ResetFace();
		m_dTime = 0;
	}
	
	/// <summary>
	/// Unlike the base class, this returns the real face, so ExitDoor opens only while the player
	/// is happy.
	/// </summary>
	override public int GetPlayerFace()
	{
		return m_currentFace;
	}
	
	void OnGUI()
	{
		GUI.skin = Skin;
		if (m_currentFace == (int)rotateCube.FACEINDEX.ANGRY)
		{
			GUI.Label (new Rect (0, 0, Screen.width / 4, 40), "Timer: " + (AngryTimer - m_dTime).ToString("0.00"), GUI.skin.GetStyle("AngryTimer"));
		}
		
		DrawIcon();
	}
}
