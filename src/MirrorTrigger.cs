/*
 * Lets the player step into a mirror view. When a collider named "Trigger" is entered, the player
 * is marked as near a mirror and the motor is locked through LevelManager. If the trigger's parent
 * has an InitMirror, that mirror's camera, stored player position and yaw are picked up. Pressing
 * Space while near switches between the normal first-person setup and the mirror camera, and
 * entering the mirror also saves a checkpoint. OnGUI shows the enter or exit key hint based on the
 * static reflected flag.
 */
using UnityEngine;

public class MirrorTrigger : MonoBehaviour {
    public Camera characterCamera;
    public Camera mirrorCamera;
    public CharacterController controller;
    public MouseLook mouseLookX;
    public MouseLook mouseLookY;
    public CharacterMotor motor;
    public GameObject playerPosition;
    public Texture mirrorIn;
    public Texture mirrorOut;
    public GUISkin skin;
    public LevelManager levelManager;

    bool nearMirror = false;
    /// <summary>
    /// Static, so every MirrorTrigger instance and any other class reads and writes this one shared
    /// reflected state.
    /// </summary>
    public  static bool reflected = false;
    /// <summary>
    /// Yaw applied on reflection, copied from the last InitMirror met; it stays 0 until one is
    /// found.
    /// </summary>
    float y_rotation;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // GetKeyUp is true only on the frame the key is released, so one press toggles once rather
        // than on every frame it is held.
        if (nearMirror && Input.GetKeyUp(KeyCode.Space))
        {
            if (reflected){
                Exit();
            }
            else
            {
                Vector3 dir = BeReflected();
                // The checkpoint gets the mirror's stored player position and the Euler angles
                // just applied, which are (0, y_rotation, 0).
                levelManager.SaveCheckPoint(playerPosition.transform.position, dir);
            }
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Trigger")
        {
            nearMirror = true;
            levelManager.OnMirrorLock(motor);
			
			// This assumes the trigger has a parent; the mirror's camera, position and
			// rotation are taken from it only when it carries an InitMirror.
			InitMirror init = other.transform.parent.gameObject.GetComponent<InitMirror>();
            if ( init )
            {
                // Overwritten on each entry, so the last mirror entered decides where BeReflected
                // places the player and which camera it shows.
                playerPosition = init.playerPos;
                mirrorCamera = init.hiddenCamera;
                y_rotation = init.y_rotation;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "Trigger")
        {
            nearMirror = false;
            levelManager.OnMirrorUnlock(motor);
        }
    }

    Vector3 BeReflected()
    {
        // Every component that drives first-person movement and looking is switched off while the
        // mirror camera is shown, and Exit turns the same set back on.
        characterCamera.enabled = false;
        mirrorCamera.gameObject.SetActive(true);
        mirrorCamera.enabled = true;
        controller.enabled = false;
        mouseLookX.enabled = false;
        mouseLookY.enabled = false;
        motor.enabled = false;
        
        // Moves this object onto the mirror's stored player position.
        transform.position = playerPosition.transform.position;
        transform.localEulerAngles = new Vector3(0, y_rotation, 0);

        reflected = true;
		// The cursor is visible only while in the mirror view; Exit hides it again.
		Screen.showCursor = true;
        return transform.localEulerAngles;
    }

    void Exit()
    {
        characterCamera.enabled = true;
        mirrorCamera.gameObject.SetActive(false);
        mirrorCamera.enabled = false;
        controller.enabled = true;
        mouseLookX.enabled = true;
        mouseLookY.enabled = true;
        motor.enabled = true;
        reflected = false;
		Screen.showCursor = false;
    }

    void OnGUI()
    {
        GUI.skin = skin;
        if (nearMirror){
            // The exit hint is sized to the whole screen, while the enter hint is full width with
            // its height left to the style.
            if (reflected) {
                GUILayout.Label(mirrorOut, GUI.skin.GetStyle("MirrorKeyBottom"), GUILayout.Width(Screen.width), GUILayout.Height(Screen.height));
            }else{
                GUILayout.Label(mirrorIn, GUI.skin.GetStyle("MirrorKeyTop"), GUILayout.Width(Screen.width));
            }
        }
    }
    
}
