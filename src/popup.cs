/*
 * Animates a pop-in. After timeStart seconds, the object moves from startPosition toward
 * destination and grows from minScale over speed seconds. It then runs a series of short scale
 * bounces around maxScale before settling on it. init precomputes the bounce keyframes and
 * per-step deltas, and reset arms the animation. Update steps a small state machine from WAIT to
 * START, SCALE, BOUNCE and END, and PAUSE and END do nothing.
 */
using UnityEngine;

public class popup : MonoBehaviour {
    private const int STEP_WAIT = 0;
    private const int STEP_START = 1;
    private const int STEP_SCALE = 2;
    private const int STEP_BOUNCE = 3;
    private const int STEP_END = 4;
    private const int STEP_PAUSE = 5;
    private const float BOUNCE_MIN = 0.9f;
    private const float BOUNCE_MAX = 1.1f;

    public float timeStart;
    public float speed = 0.15f;
    public float bounce = 2f;
    public float bounceSpeed = 0.05f;
    public Vector3 startPosition = new Vector3(0, 0, 0);
    public bool autoStart = true;
    public Vector3 minScale;
    public Vector3 maxScale;
    public Vector3 destination;


    // ohters parms
    float tick;
    float stopTime;
    Vector3 distance;
    Vector3 scaleDistance;
    int bounceCount;
    int bounceEffective;
    float bounceStep;

    /// <summary>
    /// Starts in PAUSE, so nothing animates until reset(true) or restart moves it to WAIT.
    /// </summary>
    private int step = STEP_PAUSE;
    private Vector3[] bounceScale;
    private Vector3 bounceDir;

		
		// Use this for initialization
    void Start() {
        if (autoStart) {
            reset(true);
        }
    }
		

    // Update is called once per frame
    void Update() {
        switch (step) {
            case STEP_WAIT:
                if (Time.time >= tick) {
                    step = STEP_START;
                }
                break;
            case STEP_START:
                step = STEP_SCALE;
                tick = Time.time;
                stopTime = tick + speed;
                break;
            case STEP_SCALE:
                // Each frame adds the share deltaTime/speed of the total move and growth, so both
                // are covered over speed seconds; any overrun is corrected by the snap when the
                // step ends.
                gameObject.transform.Translate(distance * (Time.deltaTime / speed));				
                gameObject.transform.localScale += (scaleDistance * (Time.deltaTime / speed));	

                if (Time.time >= stopTime) {
                    step = STEP_BOUNCE;
                    gameObject.transform.localPosition = destination;
                    // Snaps to the first overshoot keyframe and counts it as reached before
                    // bouncing starts.
                    gameObject.transform.localScale = bounceScale[bounceCount];
                    stopTime = Time.time + bounceSpeed;
                    bounceCount++;
                }
                break;
            case STEP_BOUNCE:

                // bounceDir is the gap between consecutive keyframes, so each bounce covers one
                // gap over bounceSpeed seconds.
                gameObject.transform.localScale += (bounceDir * (Time.deltaTime / bounceSpeed));
                
                if (Time.time >= stopTime) {
                    stopTime = Time.time + bounceSpeed;
                    bounceCount++;
			
                    // Trace with four keyframes: counts 2 and 3 snap to keyframes 1 and 2 and aim
                    // at the next one; at count 4 the last gap is finished by setting maxScale,
                    // and the animation ends.
                    if (bounceCount < bounceEffective) {
                        gameObject.transform.localScale = bounceScale[bounceCount - 1];
                        bounceDir = (bounceScale[(bounceCount)] - bounceScale[(bounceCount - 1)]);
                    } else {
                        gameObject.transform.localScale = maxScale;
                        step = STEP_END;
                    }
                }
                break;
            case STEP_END:
                break;
            case STEP_PAUSE:
                break;
        }
    }
		
    private void init() {
        // Example with bounce 2: bounceStep is 0.05 and there are 4 keyframes of 1.1, 0.9, 1.05
        // and 0.95 times maxScale, after which the last one is replaced by maxScale itself.
        bounceStep = 0.1f / bounce;
        bounceCount = 0;
        // (int) truncates, so a fractional bounce such as 2.7 gives 4 keyframes while bounceStep
        // is still computed from 2.7.
        bounceEffective = (int)bounce * 2;
        bounceScale = new Vector3[bounceEffective];

        bounceScale[0] = maxScale * BOUNCE_MAX;
        bounceScale[1] = maxScale * BOUNCE_MIN;

        int a, i = 2;
        float s = bounceStep;
        for ( a = 0; a < ((int)bounce - 1); a++) {
            bounceScale[i] = maxScale * (BOUNCE_MAX - s);
            bounceScale[i + 1] = maxScale * (BOUNCE_MIN + s);
            i += 2;
            s += bounceStep;
        }

        bounceScale[bounceScale.Length - 1] = maxScale;

        bounceDir = (bounceScale[(bounceCount + 1)] - bounceScale[(bounceCount)]);
        distance = destination - startPosition;
        // The x component of the path is negated before Translate uses it; the end of the SCALE
        // step sets localPosition to destination regardless.
        distance.x = -distance.x;
        // Growth targets the first keyframe rather than maxScale, so the SCALE step ends
        // overshooting at 1.1 times maxScale.
        scaleDistance = new Vector3(bounceScale[bounceCount].x - minScale.x, bounceScale[bounceCount].y - minScale.y, bounceScale[bounceCount].z - minScale.z);
				
        gameObject.transform.localPosition = startPosition;
        gameObject.transform.localScale = minScale;
        // tick is the absolute time at which WAIT lets the animation begin.
        tick = Time.time + timeStart;
        step = STEP_PAUSE;
    }

    private void reset(bool enable) {
        init();
        if (enable) {
            step = STEP_WAIT;
        }
    }

    private void restart() {
        // Rearms only the start time and bounce counter without calling init, so the keyframes
        // computed earlier are reused.
        tick = Time.time + timeStart;
        bounceCount = 0;
        step = STEP_WAIT;
    }
}
