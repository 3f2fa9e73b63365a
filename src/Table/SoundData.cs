/*
 * Holds one sound resource key as a settable string property.
 */
using UnityEngine;


namespace Table{
	public class SoundData {
		public string _ResourceKey { get; set; }
	}
}
