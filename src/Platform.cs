/*
 * Makes this object blink by toggling its MeshRenderer. The off phase lasts a random Interval of 1
 * to 5 seconds and the on phase lasts LightTime seconds, then the cycle repeats. m_dTime counts
 * time within whichever phase is active and resets at each switch.
 */
using UnityEngine;

public class Platform : MonoBehaviour {

    // seconds
    public float Interval;
    // seconds
    public float LightTime;
    float m_dTime;
    bool m_enabled;
	
	// Use this for initialization
	void Start () {
        // Start overwrites any Inspector values for both times, so each platform gets its own
        // random off period.
        LightTime = 1.0f;
        Interval = Random.Range(1.0f, 5.0f);
	}
	
	// Update is called once per frame
	void Update () {
        if ( m_enabled == false )
        {
            m_dTime += Time.deltaTime;
            if ( m_dTime >= Interval)
            {
                m_dTime = 0.0f;
                Enlight(true);
            }
        }
        else
        {
            m_dTime += Time.deltaTime;
            if ( m_dTime >= LightTime )
            {
                m_dTime = 0.0f;
                Enlight(false);
            }
        }
	}

    void Enlight(bool enable)
    {
        gameObject.GetComponent<MeshRenderer>().enabled = enable;
        m_enabled = enable;
    }
}
