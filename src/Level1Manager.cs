/*
 * Runs level one on top of LevelManager. The face cube's end-of-rotation callback changes the
 * world, and here that also swaps the fire prefab. Standing by the fire drains the carried water
 * over one second; if the fire is the small one, its particles stop, the door opens and the held
 * object is destroyed. Staying angry for AngryTimer seconds forces a game over, which respawns the
 * player and resets the face to happy.
 */
using UnityEngine;

public class Level1Manager : LevelManager {

	public rotateCube face;
	public rotateCube body;
	public rotateCube legs;
	public GameObject objInHand;
	public Animation DoorAnimation;
	public GameObject[] fire;
	public GameObject door;
	public GameObject water;
	public float waterMin, waterMax;
	public CharacterMotor PlayerMotor;
	private GameObject currentFire;
	private float tick = 0;
	private bool fullOfWater = false;
	// Use this for initialization
	 
	void  Start () {
	

		// Init must run first, because it creates the checkpoint list that OnGameOver reads.
		Init();
		face.endRotationDelegate = this.endRotationFace;
		body.endRotationDelegate = this.endRotationBody;
		legs.endRotationDelegate = this.endRotationLegs;
		changeMusic((int)rotateCube.FACEINDEX.HAPPY);
		changeFire((int)rotateCube.FACEINDEX.HAPPY);
		changeColor((int)rotateCube.FACEINDEX.HAPPY);
		m_currentFace = (int)rotateCube.FACEINDEX.HAPPY;
		m_playerStartPos = Player.transform.position;
	}
	
	// Update is called once per frame
	void  Update () {
		CheckExitCommand();
		
		// Jumping follows the face only away from a mirror; near a mirror OnMirrorLock has turned
		// jumping off, and this leaves it off.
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
			// Time is counted only while the face stays angry, and any other face resets the
			// count, so AngryTimer is a continuous limit.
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
		changeWorld(face);
	}
	
	public void  endRotationBody ( int  face  ){
		
	}
	
	public void  endRotationLegs ( int  face  ){
			
	}
	
	public void changeFire(int face)
	{
		if(currentFire != null)
		{
			Destroy(currentFire);
		}
		
		// fire is indexed by face value, so it needs an entry for every face index. The clone
		// takes the prefab's name because subWater checks that name.
		currentFire = (GameObject) Instantiate(fire[face]);
		currentFire.name = fire[face].name;
	}
	
	public void resetWater()
	{
		tick = 0.0f;
	}
	
	public void addWater()
	{
		Vector3 newPos  = water.transform.localPosition;
		// tick is shared with subWater and resetWater and reaches 1 after one second of calls. For
		// example, at 0.5 the water sits halfway between waterMin and waterMax.
		tick += Time.deltaTime;
		if(tick > 1)
		{
			tick = 1;
			fullOfWater = true;
		}
		
		newPos.y = Mathf.Lerp(waterMin, waterMax, tick);
		water.transform.localPosition = newPos;
	}
	
	public void subWater()
	{
		if(fullOfWater)
		{
			Vector3 newPos  = water.transform.localPosition;
			tick += Time.deltaTime;
			if(tick > 1)
			{
				tick = 1;
				fullOfWater = false;
				
				if(currentFire.name == "FireSmall")
				{
					ParticleEmitter[] particles = currentFire.GetComponentsInChildren<ParticleEmitter>();
					if(particles != null)
					{
						for(int i = 0; i < particles.Length; i++)
						{
							particles[i].emit = false;
						}
					}	
					
						
					DoorAnimation.Play();
					
					Destroy(objInHand);
					Destroy(door);
					
					GetObj.currentObject = string.Empty;
					
					PlaySounds(3);
				}			
			}
			
			// The Lerp runs from max to min, so a tick of 0.25 puts the water a quarter of the way
			// down.
			newPos.y = Mathf.Lerp(waterMax, waterMin, tick);
			water.transform.localPosition = newPos;
		}
	}
	
	public void gotoSad() {
		face.startRotation(0,90);
	}

	public void loadObj(GameObject obj)
	{
		objInHand = obj;
		GetObj.currentObject = obj.name;
		PlaySounds(2);
	}
	
	override public void changeWorld(int face)
	{
		base.changeWorld(face);
		changeFire(face);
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
			
		m_currentFace = (int)rotateCube.FACEINDEX.HAPPY;
		face.ResetFace();
		m_dTime = 0;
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
