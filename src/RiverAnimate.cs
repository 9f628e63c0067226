using UnityEngine;

/// <summary>
/// Scrolls the main texture sideways at 0.05 UV units per second of Time.time. The offset grows
/// without limit, so it repeats only if the texture wraps. Renderer.material gives this renderer
/// its own material copy.
/// </summary>
public class RiverAnimate : MonoBehaviour
{
	private Renderer quadRenderer;
	
	/// <summary>
	/// Set the scroll speed for our quad's animation
	/// </summary>
	private float scrollSpeed = 0.05f;
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start ()
	{
		// The Renderer component of our quad object is where we can access our
		// object's material.
		quadRenderer = GetComponent<Renderer>();
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update ()
	{	
		// Easy for us to calculate and store our offset vector by multiplying 
		// the current time by our scroll speed:
		Vector2 offsetVector = new Vector2(Time.time * scrollSpeed, 0f);

		// And then saving it to our material's main texture offset: 
		quadRenderer.material.mainTextureOffset = offsetVector;
	}
}
