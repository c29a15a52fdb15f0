// Stand-in for the Image Effects scripts of Unity's Standard Assets (MotionBlur and
// ColorCorrectionCurves): nothing is rendered, the switch and the saturation are kept.
using UnityEngine;

public class MotionBlur : MonoBehaviour {
}

public class ColorCorrectionCurves : MonoBehaviour {
	public float saturation = 1;
}
