/*
 * Loads each mode row of the ModeTable CSV into a dictionary keyed by mode id when the singleton
 * initialises. Each row becomes a ModeData holding its name, its road-type rates and its
 * road-component rates. GetModeData reads only from that dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModeTable : Singleton<ModeTable>  {

	/// <summary>
	/// The dic mode data. mode id / data.
	/// </summary>
	private Dictionary<int, ModeData> dicModeData = new Dictionary<int, ModeData>();

	public void DoInit()
	{
		
	}

	protected override void Init ()
	{
		CSVReader reader = new CSVReader("ModeTable");
		int _max = reader.GetRowCount ();
		
		dicModeData.Clear();
		// Starts at row 1, so row 0 is never read as data; a table with 3 rows yields at most 2
		// modes.
		for (int i = 1; i < _max; ++i)
		{
			ModeData data = new ModeData();
			
			data.id = System.Convert.ToInt32(reader.Find(i, "ID"));
			data.name = System.Convert.ToString(reader.Find(i, "Name"));

			data.roadTypeRate = new RoadTypeRate();
			data.roadTypeRate.front = System.Convert.ToInt32(reader.Find(i, "Road_Front_Rate"));
			data.roadTypeRate.corner_left = System.Convert.ToInt32(reader.Find(i, "Road_Corner_Left_Rate"));
			data.roadTypeRate.corner_right = System.Convert.ToInt32(reader.Find(i, "Road_Corner_Right_Rate"));

			data.roadComponentRate = new RoadComponentRate();
			data.roadComponentRate.emptyRoad = System.Convert.ToInt32(reader.Find(i, "RoadComponentRate_EmptyRoad"));
			data.roadComponentRate.barricade = System.Convert.ToInt32(reader.Find(i, "RoadComponentRate_Barricade"));
			data.roadComponentRate.coin = System.Convert.ToInt32(reader.Find(i, "RoadComponentRate_Coin"));

			// When two rows share an id, the first one loaded is kept and later ones are skipped.
			if(dicModeData.ContainsKey(data.id))
			{
				continue;
			}
			
			dicModeData.Add(data.id, data);
		}
	}

	public ModeData GetModeData(int modeId)
	{
		// An unknown id gives null, so callers must check the result.
		if(dicModeData.ContainsKey(modeId) == false)
		{
			return null;
		}

		return dicModeData[modeId];
	}
}
