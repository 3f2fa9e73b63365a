using UnityEngine;
using System.Collections.Generic;

namespace Table{
	/// <summary>
	/// Singleton item table keyed by Id, loaded from the "Item" CSV.
	/// </summary>
	public class Item : Singleton<Item> 
	{
		/// <summary> 아이디로 테이블 데이터를 찾습니다. </summary>
		/// <param name="id"> 테이블 아이디 </param>
		/// <returns> 찾지 못하면 null </returns>
		public ItemData Find(int id)
		{
			if (_table.ContainsKey(id) == false) {
				DebugEx.LogError("ItemTable : No id found, ID : " + id);
				return null;
			}
			return _table[id];
		}

		//def 아이템 id list로 가져옴
		public int[] GetItemID()
		{
			List<int> ids = new List<int>();
			foreach (var data in _table) {
				ids.Add(data.Key);
			}

			return ids.ToArray();
		}


		protected override void Init() {
			base.Init();
			//테이블 불러오기
			Load("Item");
		}
		/// <summary> 테이블 읽기 </summary>
		/// <param name="path"> 테이블 경로 </param>
		/// <returns> 실패하면 false </returns>
		private bool Load(string path) {
			// A failed read is not logged here, unlike the atlas table.
			CSVReader reader = new CSVReader(path);
			if (null == reader) {
				return false;
			}
			
			for (int i = 1, max = reader.GetRowCount(); i < max; ++i) {
				ItemData data = LoadData(ref reader, i);
				if (null == data) {
					continue;
				}
				// A duplicate Id throws and ends the load.
				_table.Add(data._Id, data);
			}
			return true;
		}
		/// <summary> 테이블의 한 줄을 읽어 들입니다. </summary>
		/// <param name="reader"> 전체 테이블을 포함하고 있는 CSV 읽기 프로그램 </param>
		/// <param name="row"> 읽어들일 라인 </param>
		/// <returns> 라인 정보 </returns>
		private ItemData LoadData(ref CSVReader reader, int row) {
			ItemData data = new ItemData();
			// Any empty numeric cell throws from int.Parse.
			data._Id = int.Parse(reader.Find(row, "Id"));
			data._NameStrTableID = int.Parse(reader.Find(row, "NameStrTableID"));
			data._DescStrTableID = int.Parse(reader.Find(row, "DescStrTableID"));
			data._AtlasTableID = int.Parse(reader.Find(row, "AtlasTableID"));
			data._Price = int.Parse(reader.Find(row, "Price"));
			
			return data;
		}
		
		private Dictionary<int, ItemData> _table = new Dictionary<int, ItemData>();
	}
}
