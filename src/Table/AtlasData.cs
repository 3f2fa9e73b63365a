/*
 * Holds one Atlas table row: id, atlas name and sprite name.
 */
using UnityEngine;

namespace Table {
	public sealed class AtlasData {
		public int _Id { get; set; }
		public string _AtlasName { get; set; }
		public string _SpriteName { get; set; }
	}
}
