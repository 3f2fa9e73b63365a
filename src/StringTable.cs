using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Texts by id from the "String" CSV, one column per PlayerManager.Language; read in the current
/// language.
/// </summary>
public class StringTable : Singleton<StringTable> {
	/// <summary> Text of the id in the current language, or empty when the id is unknown. </summary>
	public string this[int id] {
		get {
			string[] texts = null;
			if (false == _table.TryGetValue(id, out texts)) {
				DebugEx.LogError("StringTable : No id found, ID : " + id);
				return string.Empty;
			}
			return texts[(int)PlayerManager.Instance._CurLanguage];
		}
	}

	protected override void Init() {
		base.Init();
		CSVReader reader = new CSVReader("String");
		for (int i = 1, max = reader.GetRowCount(); i < max; ++i) {
			string[] texts = new string[3];
			for (PlayerManager.Language lang = PlayerManager.Language.English; lang <= PlayerManager.Language.Korean; lang++) {
				texts[(int)lang] = reader.Find(i, lang.ToString());
			}
			_table.Add(int.Parse(reader.Find(i, "Id")), texts);
		}
	}

	private Dictionary<int, string[]> _table = new Dictionary<int, string[]>();
}
