using UnityEngine;

/// <summary>
/// Empty behaviour with no per-frame work.
/// </summary>
public class WaterWaveController : MonoBehaviour {
	public WaterWaveController()
	{
    }

	void Start() {}
	
	// Update is called once per frame
	void Update() {}
}
