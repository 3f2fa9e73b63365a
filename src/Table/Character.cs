using UnityEngine;
using System.Collections.Generic;

namespace Table {
	/// <summary>
	/// Singleton table of characters keyed by ID, loaded from the "Character" CSV; unlike the other
	/// tables its access is static.
	/// </summary>
	public class Character : Singleton<Character> {
		/// <summary> 아이디로 테이블 데이터를 찾습니다. </summary>
		/// <param name="id"> 테이블 아이디 </param>
		/// <returns> 찾지 못하면 null </returns>
		public static CharacterData Find(int id) {
			return Instance.FindData(id);
		}

		/// <summary>
		/// Returns ids in dictionary enumeration order, which is not guaranteed to match file
		/// order.
		/// </summary>
		public static int[] Get() {
			List<int> ids = new List<int>();
			foreach (var data in Instance._table) {
				ids.Add(data.Key);
			}

			return ids.ToArray();
		}

		private CharacterData FindData(int id) {
			if (false == _table.ContainsKey(id)) {
				DebugEx.LogError("CharacterData : No id found, ID : " + id);
				return null;
			}
			return _table[id];
		}

		/// <summary>
		/// Same header-skip and duplicate-throw rules as the atlas table.
		/// </summary>
		protected override void Init() {
			base.Init();
			//테이블 불러오기
			Load("Character");
		}
		/// <summary> 테이블 읽기 </summary>
		/// <param name="path"> 테이블 경로 </param>
		/// <returns> 실패하면 false </returns>
		private bool Load(string path) {
			CSVReader reader = new CSVReader(path);
			if (null == reader) {
				return false;
			}
			
			for (int i = 1, max = reader.GetRowCount(); i < max; ++i) {
				CharacterData data = LoadData(ref reader, i);
				if (null == data) {
					continue;
				}
				_table.Add(data._ID, data);
			}
			return true;
		}
		/// <summary> 테이블의 한 줄을 읽어 들입니다. </summary>
		/// <param name="reader"> 전체 테이블을 포함하고 있는 CSV 읽기 프로그램 </param>
		/// <param name="row"> 읽어들일 라인 </param>
		/// <returns> 라인 정보 </returns>
		private CharacterData LoadData(ref CSVReader reader, int row) {
			CharacterData data = new CharacterData();
			data._ID = int.Parse(reader.Find(row, "ID"));
			data._FaceAtlasID = int.Parse(reader.Find(row, "FaceAtlasID"));
			data._EntireAtlasID = int.Parse(reader.Find(row, "EntireAtlasID"));
			data._NameStrID = int.Parse(reader.Find(row, "NameStrID"));
			data._Cost = int.Parse(reader.Find(row, "Cost"));
			// IsLock is kept as an int, not a bool, so callers compare numbers.
			data._IsLock = int.Parse(reader.Find(row, "IsLock"));
			data._SkillID = int.Parse(reader.Find(row, "SkillID"));
			data._DownloadCount = int.Parse (reader.Find (row, "DownloadCount"));
			return data;
		}
		
		private Dictionary<int, CharacterData> _table = new Dictionary<int, CharacterData>();
	}

}
