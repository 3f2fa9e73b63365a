/*
 * Holds one Item table row, as Table.Item parses it from the CSV.
 */
using UnityEngine;


namespace Table {
	public sealed class ItemData {
		public int _Id { get; set; }
		public int _DescStrTableID { get; set; }
		public int _NameStrTableID { get; set; }
		public int _AtlasTableID { get; set; }
		public int _Price { get; set; }
	}
}
