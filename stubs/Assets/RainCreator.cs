// Stand-in for RainCreator of the rain asset package: when it is enabled it creates the soft and
// the heavy rain in the scene, as two plain objects; LevelManager destroys them when the rain stops.
using UnityEngine;

public class RainCreator : MonoBehaviour {
	public GameObject softRain;
	public GameObject heavyRain;

	void OnEnable () {
		softRain = new GameObject("SoftRain");
		heavyRain = new GameObject("HeavyRain");
	}
}
