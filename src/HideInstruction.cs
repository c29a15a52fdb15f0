/*
 * Hides this instruction object duration seconds after MirrorTrigger.reflected becomes true. The
 * deadline is set only on the change from false to true, found by comparing with the previous
 * frame's value.
 */
using UnityEngine;

public class HideInstruction : MonoBehaviour {
	
	public float duration = 4;
	private float tick = 0;
	private bool oldreflected;
	private bool showInstruction = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(MirrorTrigger.reflected)
		{
			if(oldreflected != MirrorTrigger.reflected )
			{
				tick = Time.time + duration;
			}
			
			if(showInstruction && Time.time >= tick)
			{
			 	showInstruction = false;
				this.gameObject.SetActive(false);
			}
		}
		oldreflected = MirrorTrigger.reflected;
	}
}
