/*
 * Holds what both levels share: music, sound effects, skyboxes, colour saturation and rain, all
 * chosen by face index, plus a checkpoint list and the mirror lock state. Subclasses call Init at
 * start, keep m_currentFace up to date and override OnGameOver and changeWorld. changeWorld is the
 * one path that restyles the scene for a face. CheckPoint pairs a position with Euler angles for
 * respawning.
 */
using UnityEngine;
using System.Collections.Generic;

public struct CheckPoint
{
	public CheckPoint(Vector3 p, Vector3 r)
	{
		pos = p;
		rot = r;
		
	}
	public Vector3 pos;
	public Vector3 rot;

}
public class LevelManager : MonoBehaviour {
	
	public AudioSource audiosource;
	public AudioClip[] music;
	
	public AudioSource soundSource;
	public AudioClip[] sounds;

	public Material[] skyboxList;
	public Skybox[] skybox;
	public RainCreator rainCreator;
	public MotionBlur motionBlur;
	
	public GameObject Player;
	public ColorCorrectionCurves[] colorCorrection;
	
	public float[] saturationValues;
	public Collider rainCollider;
	
	public Texture[] icons;
	public GUISkin Skin;
	public float AngryTimer;
	
	protected List<CheckPoint> m_checkPoints = null;
	/// <summary>
	/// 100 stands for no face yet, and DrawIcon draws nothing for it.
	/// </summary>
	protected int m_currentFace = 100;
	protected GameObject m_player = null;
	protected bool m_playerNearMirror;
	protected bool m_playerReflected;
	protected float m_dTime;
	protected Vector3 m_playerStartPos;
	
	// Use this for initialization
	void Start () {
		m_player = GameObject.Find("Player");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Init()
	{
		Screen.showCursor = false;
		// SaveCheckPoint and the subclasses' OnGameOver need this list; before Init it is null.
		m_checkPoints = new List<CheckPoint>();
	}
	
	public void CheckExitCommand()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel("Menu");
		}
	}
	
	public void SaveCheckPoint(Vector3 pos, Vector3 rot)
	{
		m_checkPoints .Add( new CheckPoint(pos, rot));
	}
	
	virtual public void OnGameOver()
	{
		
	}
	
	virtual public void OnMirrorLock(CharacterMotor motor)
	{
		motor.jumping.enabled = false;
		m_playerNearMirror = true;
	}
	
	virtual public void OnMirrorUnlock(CharacterMotor motor)
	{
		motor.jumping.enabled = true;
		m_playerNearMirror = false;
	}
	
	virtual public int GetPlayerFace()
	{
		// The base class reports happy whatever the state; Level2Manager overrides this with the
		// real face.
		return (int)rotateCube.FACEINDEX.HAPPY;
	}
	
	public void changeMusic(int newmusic)
	{
		audiosource.clip = music[newmusic];
		audiosource.Play();
	}
	
	public void changeSkybox(int newsky)
	{
		for (int i=0; i < skybox.Length; i++)
		{
			skybox[i].material = skyboxList[newsky];
		}
	}
	
	public void changeColor(int newcolor)
	{
		
		for (int i=0; i < colorCorrection.Length; i++)
		{
			colorCorrection[i].saturation = saturationValues[newcolor];
		}
	}
	
	public virtual void changeWorld(int face)
	{
		changeMusic(face);
		changeSkybox(face);
		changeColor(face);	
		// Sad enables rain and motion blur. Any other face disables them and destroys the rain
		// creator's current soft and heavy rain objects.
		if(face == (int)rotateCube.FACEINDEX.SAD) //rain	
		{
			rainCreator.enabled=true;
			if(rainCollider)
			{
				rainCollider.enabled = true;
			}
			motionBlur.enabled = true;
		}
		else
		{
			if(rainCollider)
			{
				rainCollider.enabled = false;
			}
			
			rainCreator.enabled=false;
			motionBlur.enabled = false;
			
			Destroy(rainCreator.softRain);
			Destroy(rainCreator.heavyRain);
		}
				
	}
	
	public void DrawIcon()
	{
		if(MirrorTrigger.reflected)
		{
		GUI.skin = Skin;
			if (m_currentFace != 100)
			{
				// icons is indexed by face, so it needs one texture per face index, and the label
				// fills the whole screen.
				GUILayout.Label(icons[m_currentFace], GUI.skin.GetStyle("Icons"), GUILayout.Width(Screen.width), GUILayout.Height(Screen.height));
			}
		}
	}
	
	public void PlaySounds(int soundsCode)
	{
		// A different clip starts at once. The same clip restarts only after it has finished, so
		// repeated calls do not cut it off.
		if(soundSource.clip != sounds[soundsCode])
		{
			soundSource.clip = sounds[soundsCode];
			soundSource.Play();
		}
		else if(!soundSource.isPlaying)
		{
			soundSource.Play();
		}
		
	}
}
