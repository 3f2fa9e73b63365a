using UnityEngine;

/// <summary>
/// Settings for one game mode: weights for road shapes and for what fills each road piece.
/// </summary>
public class ModeData {
	/// <summary>
	/// The mode id.
	/// </summary>
	public int id;

	/// <summary>
	/// The mode name. Debug 용
	/// </summary>
	public string name;
	
	/// <summary>
	/// The type of the using road.
	/// </summary>
	public RoadTypeRate roadTypeRate;

	/// <summary>
	/// The composition rate of using road.
	/// </summary>
	public RoadComponentRate roadComponentRate;
}
