using UnityEngine;

/// <summary>
/// Road and barricade prefab ids for one stage.
/// </summary>
public class StageData {

	/// <summary>
	/// 스테이지 번호.
	/// </summary>
	public int stageNum;
	
	/// <summary>
	/// 시작 하기 전 도로 개수
	/// </summary>
	/// <value>The start distance.</value>
	public int startDistance;
	
	/// <summary>
	/// Road_Corner_Left.
	/// </summary>
	public string road_Corner_Left_PrefabID;
	
	/// <summary>
	/// Road_Corner_Right.
	/// </summary>
	public string road_Corner_Right_PrefabID;
	
	/// <summary>
	/// Road_Front.
	/// </summary>
	public string road_Front_PrefabID;

	/// <summary>
	/// Road_Barricade_DownLeft.
	/// </summary>
	public string barricade_DownLeft_PrefabID;
	
	/// <summary>
	/// Road_Barricade_DownRight.
	/// </summary>
	public string barricade_DownRight_PrefabID;
	
	/// <summary>
	/// Road_Barricade_UpMiddle.
	/// </summary>
	public string barricade_DownHorizontal_PrefabID;
	
	public string barricade_UpHorizontal_PrefabID;
}
