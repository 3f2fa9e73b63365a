/*
 * A MonoBehaviour in the Sound namespace exposing Create(string name).
 */
using UnityEngine;

namespace Sound {
	public class SoundControl : MonoBehaviour {
		public void Create(string name) {
		}
	}
}
