using UnityEngine;
using System.Collections.Generic;

namespace Table {
	/// <summary>
	/// Singleton lookup from atlas id to atlas and sprite names, loaded once from the "Atlas" CSV.
	/// </summary>
	public class Atlas : Singleton<Atlas> {
		/// <summary> 아이디로 테이블 데이터를 찾습니다. </summary>
		/// <param name="id"> 테이블 아이디 </param>
		/// <returns> 찾지 못하면 null </returns>
		public AtlasData Find(int id) {
			if (false == _table.ContainsKey(id)) {
				DebugEx.LogError("AtlasTable : No id found, ID : " + id);
				return null;
			}
			return _table[id];
		}

		protected override void Init() {
			base.Init();
			//테이블 불러오기
			Load("Atlas");
		}
		/// <summary> 테이블 읽기 </summary>
		/// <param name="path"> 테이블 경로 </param>
		/// <returns> 실패하면 false </returns>
		private bool Load(string path) {
			CSVReader reader = new CSVReader(path);
			// A constructor never yields null, so this branch never runs; a failed read shows up
			// in GetRowCount or Find instead.
			if (null == reader) {
				DebugEx.LogError("Table Error. Name : " + path);
				return false;
			}
			
			// Row 0 holds the column headers, so data starts at row 1.
			for (int i = 1, max = reader.GetRowCount(); i < max; ++i) {
				AtlasData data = LoadData(ref reader, i);
				if (null == data) {
					continue;
				}
				// A duplicate Id throws here and stops loading the rest of the table.
				_table.Add(data._Id, data);
			}
			return true;
		}
		/// <summary> 테이블의 한 줄을 읽어 들입니다. </summary>
		/// <param name="reader"> 전체 테이블을 포함하고 있는 CSV 읽기 프로그램 </param>
		/// <param name="row"> 읽어들일 라인 </param>
		/// <returns> 라인 정보 </returns>
		private AtlasData LoadData(ref CSVReader reader, int row) {
			AtlasData data = new AtlasData();
			// int.Parse throws on an empty or non-numeric cell, so one bad row stops the whole
			// load.
			data._Id = int.Parse(reader.Find(row, "Id"));
			data._AtlasName = reader.Find(row, "AtlasName");
			data._SpriteName = reader.Find(row, "SpriteName");
			return data;
		}
		
		private Dictionary<int, AtlasData> _table = new Dictionary<int, AtlasData>();
	}
}
