/*
 * Keeps a shared curve offset and distance for curved-shader objects, nudging the offset with the
 * arrow keys and announcing each change through the static onOffsetChanged event.
 */
using UnityEngine;

public class CurveController : MonoBehaviour 
{
	public float distance = 50;
	public static float staticDistance;
	
	private Shader shader;
	private string curvedShaderName = "Custom/Curved";
	
	public static Vector2 mOffset;
	public delegate void EventOffsetChanged(Vector2 offset);
	public static EventOffsetChanged onOffsetChanged;
	
	void Start()
	{
		shader = Shader.Find(curvedShaderName);
	}
	
	private void Update()
	{
		// Copied every frame so static readers pick up inspector edits.
		staticDistance = distance;
		
		// Each held key moves the offset one unit per frame and fires its own event, so holding
		// left and up raises two events in one frame, the second carrying both changes.
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			mOffset = new Vector2(mOffset.x - 1, mOffset.y);
			
			if (onOffsetChanged != null) onOffsetChanged(mOffset);
			
		}
		
		if (Input.GetKey(KeyCode.RightArrow))
		{
			mOffset = new Vector2(mOffset.x + 1, mOffset.y);
			
			if (onOffsetChanged != null) onOffsetChanged(mOffset);			
		}
		
		if (Input.GetKey(KeyCode.UpArrow))
		{
			mOffset = new Vector2(mOffset.x, mOffset.y + 1);
			
			if (onOffsetChanged != null) onOffsetChanged(mOffset);
		}
		
		if (Input.GetKey(KeyCode.DownArrow))
		{
			mOffset = new Vector2(mOffset.x, mOffset.y - 1);
			
			if (onOffsetChanged != null) onOffsetChanged(mOffset);
		}
	}
}
