/*
 * Keeps this object's collider disabled until Ready(true) is called. While ready, each frame it
 * turns the parent to face the same way as the object named "Player" and enables the collider.
 * Ready(false) disables it again on the next Update.
 */
using UnityEngine;

public class SecchioSensor : MonoBehaviour {

    private GameObject m_player;
    private Collider m_sensor;
    private bool m_ready;

	// Use this for initialization
	void Start () {
        m_player = GameObject.Find("Player");
        m_sensor = this.transform.collider;
        m_sensor.enabled = false;
        m_ready = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (m_ready)
        {
            transform.parent.forward = m_player.transform.forward;
            m_sensor.enabled = true;
        }
        else
        {
            m_sensor.enabled = false;
        }
	}

    public void Ready(bool ready)
    {
        m_ready = ready;
    }
}
