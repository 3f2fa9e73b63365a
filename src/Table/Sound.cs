using UnityEngine;
using System.Collections.Generic;

namespace Table {
	/// <summary>
	/// Plain list of sound resource keys, read once in the constructor; not a singleton.
	/// </summary>
	public class Sound {
		/// <summary> 전체 사운드 리스트 </summary>
		private List<string> _list = new List<string>();

		public Sound() {
			Load("Sound");
		}

		/// <summary> 리소스 로드 </summary>
		public string[] GetResourceName() {
			return _list.ToArray();
		}

		/// <summary> 테이블 갯수 </summary>
		public int _Count {
			get {
				return _list.Count;
			}
		}

		/// <summary> 테이블 읽기 </summary>
		/// <param name="path"> 테이블 경로 </param>
		/// <returns> 실패하면 false </returns>
		private bool Load(string path) {
			CSVReader reader = new CSVReader(path);
			if (null == reader) {
				return false;
			}
			
			// Every row is kept as is, including empty or repeated keys, which the sound manager
			// then adds to its map.
			for (int i = 1, max = reader.GetRowCount(); i < max; ++i) {
				_list.Add(LoadData(ref reader, i));
			}
			return true;
		}

		/// <summary> 테이블의 한 줄을 읽어 들입니다. </summary>
		/// <param name="reader"> 전체 테이블을 포함하고 있는 CSV 읽기 프로그램 </param>
		/// <param name="row"> 읽어들일 라인 </param>
		/// <returns> 라인 정보 </returns>
		private string LoadData(ref CSVReader reader, int row) {
			// Only the ResourceKey column is read.
			return reader.Find(row, "ResourceKey");
		}
	}
}
