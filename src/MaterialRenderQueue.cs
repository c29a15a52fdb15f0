using UnityEngine;

public class MaterialRenderQueue : MonoBehaviour {
	
	public int renderQueueValue = 2000;
			
	// Use this for initialization
	void Start () 
	{
		// Reading renderer.material gives this renderer its own copy; other renderers sharing the
		// material keep their queue.
		renderer.material.renderQueue = renderQueueValue;
	}
}
