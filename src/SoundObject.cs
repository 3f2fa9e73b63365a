using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundObject : MonoBehaviour {

	[SerializeField]
	private bool isLoop;

	/// <summary>
	/// Non-looping clips schedule their own StopSound after the clip length, so their object
	/// returns to the pool automatically.
	/// </summary>
	public void Play () {
		if (isLoop == false) {
			// A StopSound still pending from an earlier Play would cut this one short.
			CancelInvoke("StopSound");
			Invoke("StopSound", audio.clip.length);
		}
		audio.Play();
	}

	/// <summary>
	/// Cancels the pending timer first so a later StopSound cannot hit an object already reused.
	/// </summary>
	public void Stop () {
		CancelInvoke("StopSound");
		StopSound();
	}

	public void Volume(float volume) {
		audio.volume = volume;
	}

	//소리 비활성화
	private void StopSound () {
		//위치를 초기화 한 후 비활성화 시킵니다.
		Transform t = transform;
		// Detaching and resetting the transform lets the next user place it fresh.
		t.parent = null;
		t.position = Vector3.zero;
		t.rotation = Quaternion.identity;

		gameObject.SetActive(false);
	}
	
}
