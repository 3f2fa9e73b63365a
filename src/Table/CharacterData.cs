/*
 * Holds one Character table row, which Table.Character parses from CSV columns of the same names.
 */
namespace Table {
	public sealed class CharacterData {
		public int _ID { get; set; }
		public int _FaceAtlasID { get; set; }
		public int _EntireAtlasID { get; set; }
		public int _NameStrID { get; set; }
		public int _Cost { get; set; }
		public int _IsLock { get; set; }
		public int _SkillID { get; set; }
		public int _DownloadCount { get; set; }
	}
}
