using UnityEngine;
using System.Collections.Generic;

namespace Table {
	/// <summary>
	/// Upgrade levels of one stat, from the CSV of that name, each with its gold price.
	/// </summary>
	public class StatBase {
		public sealed class Data {
			public int _Gold { get; set; }
		}

		public StatBase(string path) {
			Load(path);
		}

		/// <summary> Number of levels. </summary>
		public int Count() {
			return _table.Count;
		}

		/// <summary> 레벨로 테이블 데이터를 찾습니다. </summary>
		/// <returns> 찾지 못하면 null </returns>
		public Data Find(int level) {
			if (false == _table.ContainsKey(level)) {
				DebugEx.LogError("StatTable : No level found, Level : " + level);
				return null;
			}
			return _table[level];
		}

		private void Load(string path) {
			CSVReader reader = new CSVReader(path);
			for (int i = 1, max = reader.GetRowCount(); i < max; ++i) {
				Data data = new Data();
				data._Gold = int.Parse(reader.Find(i, "Gold"));
				_table.Add(int.Parse(reader.Find(i, "Level")), data);
			}
		}

		private Dictionary<int, Data> _table = new Dictionary<int, Data>();
	}
}
