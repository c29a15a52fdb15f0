/*
 * Turns a cube about its local Y axis by steps of angle degrees when the mouse is dragged sideways
 * over it. Each turn interpolates from angleFrom to angleTo over 1/speed seconds. When the turn
 * ends, endRotation snaps to the target and maps 0 or 360, 90, 180 and 270 to the HAPPY, SAD,
 * ANGRY and PARANOID faces. It then passes the face index to endRotationDelegate. ResetFace
 * returns the cube to 0 through the same path.
 */
using UnityEngine;
using System;

public delegate void OnEndRotation( int faceNum );

public class rotateCube : MonoBehaviour {
	public enum FACEINDEX : int { HAPPY = 0, SAD, ANGRY, PARANOID };
	public enum CUBESTATE : int { SILL = 0, ROTATE };

	public CUBESTATE state;
	public int currentFace;
	public float angle = 90;
	public float speed = 1;
    public OnEndRotation endRotationDelegate;

	private float tick;
	private float currentAngle;
	private float angleFrom;
	private float angleTo;
	private Vector3 oldMousePos = Vector3.zero;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		switch ( state )
		{
		case CUBESTATE.SILL:
			break;
		case CUBESTATE.ROTATE:
			// tick runs from 0 to 1 at speed per second, so speed 1 gives a one-second turn; Lerp
			// uses tick before it advances.
			transform.localEulerAngles = new Vector3( 0, Mathf.Lerp( angleFrom, angleTo, tick), 0 );
			tick += Time.deltaTime * speed;
			
			if ( tick >= 1)
			{
				tick = 0;
				state = CUBESTATE.SILL;
				endRotation();
			}
			break;
		}
	}

	public void endRotation()
	{
		currentAngle = angleTo;
		transform.localEulerAngles = new Vector3( 0, currentAngle, 0 );
		
		// Only exact matches pick a face; any other angle leaves currentFace unchanged.
		if ( (currentAngle == 0) || (currentAngle == 360))
		{
			currentFace = (int)FACEINDEX.HAPPY;
		}
		else if ( (currentAngle == 90) )
		{
			currentFace = (int)FACEINDEX.SAD;
		}
		else if ( (currentAngle == 180) )
		{
			currentFace = (int)FACEINDEX.ANGRY;
		}
		else if ( (currentAngle == 270) )
		{
			currentFace = (int)FACEINDEX.PARANOID;
		}

        endRotationDelegate(currentFace);
	}

	public void startRotation( float from, float to  )
	{
		angleFrom = from;
		angleTo = to;
		state = CUBESTATE.ROTATE;
	}

	public void OnMouseOver()
	{
		// Drag frames are ignored during a turn, so a held drag starts at most one step per
		// completed turn.
		if ( state.Equals(CUBESTATE.SILL ) )
		{
			if ( Input.GetMouseButtonDown(0) )
			{
				oldMousePos = Input.mousePosition;
			}
			else if ( Input.GetMouseButton(0) )
			{
				Vector3 dir = Input.mousePosition - oldMousePos;
				oldMousePos = Input.mousePosition;

				float newAngleTo;

				if ( dir.x > 0 )
				{
					// A drag to the right subtracts angle, and going below 0 restarts from 360;
					// for example, from 0 with angle 90 the cube turns from 360 to 270.
					newAngleTo = currentAngle - angle;
					if ( newAngleTo < 0 )
					{
						currentAngle = 360;
						newAngleTo = 360 - angle;
					}
					
					startRotation( currentAngle, newAngleTo );
				}
				else if ( dir.x < 0 )
				{
					newAngleTo = currentAngle + angle;
					// A drag to the left adds angle: 270 to 360 is allowed, but from 360 the turn
					// wraps and runs from 0 to 90.
					if ( newAngleTo > 360 )
					{
						currentAngle = 0;
						newAngleTo = angle;
					}
					
					startRotation( currentAngle, newAngleTo );
				}
			}
		}
	}

    public void OnMouseUp()
    {
    }

	public void ResetFace()
	{
		tick = 0;
		state = CUBESTATE.SILL;
		currentAngle = 0;
		angleTo = 0;
		// Goes through endRotation with angleTo at 0, which selects HAPPY and notifies the
		// delegate.
		endRotation();
	}
}
