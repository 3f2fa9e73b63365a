/*
 * Reads every stage row of the StageTable CSV once in Init into a dictionary keyed by stage
 * number. Two queries follow from it: which stage a run distance falls in, and which road or
 * barricade prefab name a stage uses for a piece type. An unknown stage or piece type gives
 * string.Empty rather than an exception.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stages from the "StageTable" CSV: the distance each starts at and its road and barricade prefab
/// names.
/// </summary>
public class StageTable : Singleton<StageTable> {

	private Dictionary<int, StageData> dicStageData = new Dictionary<int, StageData>();

	protected override void Init ()
	{
		base.Init();
		CSVReader reader = new CSVReader("StageTable");
		int _max = reader.GetRowCount ();

		// Row 0 is not read as a stage.
		for (int i = 1; i < _max; ++i)
		{
			StageData data = new StageData();
			// A cell that is not a whole number makes Convert.ToInt32 throw, and Init fails.
			data.stageNum = System.Convert.ToInt32(reader.Find(i, "StageNum"));
			data.startDistance = System.Convert.ToInt32(reader.Find(i, "StartDistance"));
			data.road_Corner_Left_PrefabID = reader.Find(i, "Road_Corner_Left");
			data.road_Corner_Right_PrefabID = reader.Find(i, "Road_Corner_Right");
			data.road_Front_PrefabID = reader.Find(i, "Road_Front");
			data.barricade_DownLeft_PrefabID = reader.Find(i, "Barricade_DownLeft");
			data.barricade_DownRight_PrefabID = reader.Find(i, "Barricade_DownRight");
			data.barricade_DownHorizontal_PrefabID = reader.Find(i, "Barricade_DownHorizontal");
			data.barricade_UpHorizontal_PrefabID = reader.Find(i, "Barricade_UpHorizontal");

			// A repeated StageNum makes Add throw.
			dicStageData.Add(data.stageNum, data);
		}
	}

	/// <summary>
	/// The stage with the greatest start distance reached, stage 1 before any.
	/// </summary>
	public int GetStageNum(float distance)
	{
		// With stages starting at 0, 500 and 1500, a distance of 800 gives the stage starting at
		// 500. Below every start the result stays 1, even if no stage has that number.
		int result = 1;
		// int.MinValue lets the first qualifying stage win. The strict > keeps the first stage
		// found when two share a start distance.
		int resultStart = int.MinValue;
		foreach (StageData data in dicStageData.Values)
		{
			if (data.startDistance <= distance && data.startDistance > resultStart)
			{
				result = data.stageNum;
				resultStart = data.startDistance;
			}
		}
		return result;
	}

	/// <summary>
	/// string.Empty for an unknown stage or a piece the stage does not have.
	/// </summary>
	public string GetRoadPrefabName(int stageNum, Road.ROAD_TYPE roadType)
	{
		StageData data = null;
		if (false == dicStageData.TryGetValue(stageNum, out data))
			return string.Empty;

		switch (roadType)
		{
		case Road.ROAD_TYPE.FRONT :
			return data.road_Front_PrefabID;
		case Road.ROAD_TYPE.CORNER_LEFT :
			return data.road_Corner_Left_PrefabID;
		// CORNET_RIGHT is the enum member's own name.
		case Road.ROAD_TYPE.CORNET_RIGHT :
			return data.road_Corner_Right_PrefabID;
		}
		return string.Empty;
	}

	public string GetBarricadePrefabName(int stageNum, Barricade.BARRICADE_TYPE barricadeType)
	{
		StageData data = null;
		if (false == dicStageData.TryGetValue(stageNum, out data))
			return string.Empty;

		switch (barricadeType)
		{
		case Barricade.BARRICADE_TYPE.DOWN_LEFT :
			return data.barricade_DownLeft_PrefabID;
		case Barricade.BARRICADE_TYPE.DOWN_RIGHT :
			return data.barricade_DownRight_PrefabID;
		case Barricade.BARRICADE_TYPE.DOWN_HORIZONTAL :
			return data.barricade_DownHorizontal_PrefabID;
		case Barricade.BARRICADE_TYPE.UP_HORIZONTAL :
			return data.barricade_UpHorizontal_PrefabID;
		}
		return string.Empty;
	}
}
