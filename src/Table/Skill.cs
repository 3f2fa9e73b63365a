/*
 * Loads the Skill CSV into a dictionary keyed by skill id when the singleton initialises. Each row
 * from 1 onward becomes a SkillData. Find logs an error and returns null for an unknown id.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Table{	
	public class Skill : Singleton<Skill>
	{
		public SkillData Find(int id) {
			if (_table.ContainsKey(id) == false) {
				DebugEx.LogError("SkillTable : No id found, ID : " + id);
				return null;
			}
			return _table[id];
		}
		
		protected override void Init() {
			base.Init();
			Load("Skill");
		}
		
		private bool Load(string path) {
			CSVReader reader = new CSVReader(path);
			if (null == reader) {
				return false;
			}
			
			for (int i = 1, max = reader.GetRowCount(); i < max; ++i) {
				SkillData data = LoadData(ref reader, i);
				if (null == data) {
					continue;
				}
				// Dictionary.Add throws on a duplicate key, so two rows with the same Id stop the
				// load at the second one.
				_table.Add(data._Id, data);
			}
			return true;
		}
		
		private SkillData LoadData(ref CSVReader reader, int row) {
			SkillData data = new SkillData();
			// int.Parse throws on an empty or non-numeric cell, which also ends the load at that
			// row.
			data._Id = int.Parse(reader.Find(row, "Id"));
			data._NameStrTableID = int.Parse(reader.Find(row, "NameStrTableID"));
			data._DescStrTableID = int.Parse(reader.Find(row, "DescStrTableID"));
			data._AtlasTableID = int.Parse(reader.Find(row, "AtlasTableID"));
			// The table writes a decimal point, whatever the device locale.
			data._Duration = float.Parse(reader.Find(row, "Duration"), System.Globalization.CultureInfo.InvariantCulture);
			// Parsed the same way as Duration.
			data._DurationPerEnchant = float.Parse(reader.Find(row, "DurationPerEnchant"), System.Globalization.CultureInfo.InvariantCulture);
			
			return data;
		}
		
		private Dictionary<int, SkillData> _table = new Dictionary<int, SkillData>();
	}
}
