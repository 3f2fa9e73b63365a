/*
 * Keeps this object across scene loads, can wipe all PlayerPrefs once at start, and mirrors the
 * loaded scene name and time scale into inspector fields each frame.
 */
using UnityEngine;

public class DebugManager : MonoBehaviour
{
	public string	sceneName;
	public float	speed;
	public bool		isDeleteAllPref;
	
	private void Start()
	{
		DontDestroyOnLoad(this);
		
		if (isDeleteAllPref)
			PlayerPrefs.DeleteAll();
	}
	
	private void Update()
	{
		sceneName	= Application.loadedLevelName;
		speed 		= Time.timeScale;
	}
}
