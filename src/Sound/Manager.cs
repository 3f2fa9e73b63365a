using UnityEngine;
using System.Collections.Generic;

namespace Sound {
	/// <summary>
	/// Singleton that pools one object per sound resource and tracks what is playing, split into
	/// effect names and BGM names that share one pool map.
	/// </summary>
	public class Manager : Singleton<Manager> {
		private Table.Sound _table = null;
		protected override void Init () {
			base.Init();

			// Each resource key becomes a pool of initial size 2; a duplicate key in the sound
			// table throws on Add.
			_table = new Table.Sound();
			foreach (string n in _table.GetResourceName()) {
				GameObject obj = global::Manager.ResourceManager.Instance.LoadPrefab(global::Manager.ResourceType.Type.Sound, n) as GameObject;
				_soundMap.Add(n, new Pool(obj, 2));
			}

			// Only one listener is created, and it is marked to survive scene loads.
			if (null == Instance._audioListener) {
				GameObject obj = new GameObject();
				obj.AddComponent<UI.Framework.DontDestroy>();
				obj.name = "Audio Listener";
				Instance._audioListener = obj.AddComponent<AudioListener>();
			}
		}

		/// <summary> 소리 재생 </summary>
		/// <param name="effect"> 사운드 이름 </param>
		public static void Play(Effect effect) {
			// Play(Effect) is gated by the flag that EnableEffect sets, while Play(Name) uses the one
			// EnableSound sets.
			if (false == Instance._isEffectOn)
				return;

			Instance.PlayEffect(effect.ToString());
		}

		public static void Play(Name type) {
			if (false == Instance._isSoundOn)
				return;

			Instance.PlaySound(type.ToString());
		}

		/// <summary> 해당 소리를 중지 </summary>
		/// <param name="sound"> 사운드 이름 </param>
		public static void Stop(Name sound) {
			Instance.StopSound(sound.ToString());
		}

		public static void Stop(Effect effect) {
			Instance.StopEffect(effect.ToString());
		}

		/// <summary> 소리 활성화 </summary>
		/// <param name="enable"> 활성화 여부 (false일때 소리 중지) </param>
		public static void EnableSound(bool enable) {
			Instance.EnableSoundEx(enable);
		}

		public static void EnableEffect(bool enable) {
			Instance.EnableEffectEx(enable);
		}

		/// <summary>
		/// Mutes by setting volume 0 rather than stopping, so playing sounds keep running; the flag
		/// only blocks new plays.
		/// </summary>
		private void EnableSoundEx(bool enable) {
			foreach (var pair in _playSound) {
				List<SoundObject> list = null;
				// The lookup always succeeds inside this loop; destroyed entries are skipped by
				// the null check.
				if (false == _playSound.TryGetValue(pair.Key, out list))
					continue;

				foreach (SoundObject obj in list) {
					if (null == obj) {
						continue;
					} else {
						if (enable) {
							obj.Volume(1);
						} else {
							obj.Volume(0);
						}
					}
				}
			}

			_isSoundOn = enable;
		}

		/// <summary> 사운드를 재생합니다. </summary>
		/// <param name="name"> 사운드 이름 </param>
		private void PlaySound(string name) {
			//이름으로 풀을 가져옵니다.
			if (false == _soundMap.ContainsKey(name))
				return;

			GameObject obj = _soundMap[name].GetGameObject();
			SoundObject sound = obj.GetComponent<SoundObject>();
			///< 재생 중인 사운드 추가
			List<SoundObject> listPlaySound = null;
			if (false == _playSound.TryGetValue(name, out listPlaySound)) {
				_playSound.Add(name, new List<SoundObject>());
				listPlaySound = _playSound[name];
			}
			// The new sound is added before pruning, but it is still inactive if the pool hands
			// out inactive objects, so it can be dropped by the active check below.
			listPlaySound.Add(sound);

			///< 재생이 완료된 것을 삭제한다.
			List<SoundObject> newList = new List<SoundObject>();
			foreach (SoundObject playing in listPlaySound) {
				if (null == playing)
					continue;
				
				if (playing.gameObject.activeSelf) {
					newList.Add(playing);
				}
			}

			listPlaySound.Clear();
			foreach (SoundObject playing in newList) {
				listPlaySound.Add(playing);
			}

			sound.Play();
		}

		/// <summary> 사운드를 중지합니다. </summary>
		/// <param name="name"> 사운드 이름 </param>
		private void StopSound(string name) {
			List<SoundObject> sounds = null;
			if (_playSound.TryGetValue(name, out sounds)) {
				foreach (SoundObject sound in sounds) {
					sound.Stop();
				}
				sounds.Clear();
				//풀에 넣습니다.
				_playSound.Remove(name);
			}
		}

		/// <summary>
		/// Same volume rule as EnableSoundEx, applied to the effect lists and the effect flag.
		/// </summary>
		private void EnableEffectEx(bool enable) {
			foreach (var pair in _playEffect) {
				List<SoundObject> list = null;
				if (false == _playEffect.TryGetValue(pair.Key, out list))
					continue;
				
				foreach (SoundObject obj in list) {
					if (null == obj) {
						continue;
					} else {
						if (enable) {
							obj.Volume(1);
						} else {
							obj.Volume(0);
						}
					}
				}
			}

			_isEffectOn = enable;
		}

		/// <summary>
		/// Mirrors PlaySound step for step but records into the effect map.
		/// </summary>
		private void PlayEffect(string name) {
			//이름으로 풀을 가져옵니다.
			if (false == _soundMap.ContainsKey(name))
				return;
			
			GameObject obj = _soundMap[name].GetGameObject();
			SoundObject sound = obj.GetComponent<SoundObject>();
			
			///< 재생 중인 사운드 추가
			List<SoundObject> listPlaySound = null;
			if (false == _playEffect.TryGetValue(name, out listPlaySound)) {
				_playEffect.Add(name, new List<SoundObject>());
				listPlaySound = _playEffect[name];
			}
			listPlaySound.Add(sound);
			
			///< 재생이 완료된 것을 삭제한다.
			List<SoundObject> newList = new List<SoundObject>();
			foreach (SoundObject playing in listPlaySound) {
				if (null == playing)
					continue;
				
				if (playing.gameObject.activeSelf)
					newList.Add(playing);
			}
			
			listPlaySound.Clear();
			foreach (SoundObject playing in newList) {
				listPlaySound.Add(playing);
			}
			
			sound.Play();
		}

		/// <summary> 사운드를 중지합니다. </summary>
		/// <param name="name"> 사운드 이름 </param>
		private void StopEffect(string name) {
			List<SoundObject> sounds = null;
			if (_playEffect.TryGetValue(name, out sounds)) {
				foreach (SoundObject sound in sounds) {
					sound.Stop();
				}
				sounds.Clear();
				//풀에 넣습니다.
				_playEffect.Remove(name);
			}
		}
		
		///< 재생 중인 사운드
		private Dictionary<string, List<SoundObject>> _playSound = new Dictionary<string, List<SoundObject>>();
		private Dictionary<string, List<SoundObject>> _playEffect = new Dictionary<string, List<SoundObject>>();
		private AudioListener _audioListener = null;
		private bool _isSoundOn = true;
		private bool _isEffectOn = true;
		//오브젝트 풀
		private Dictionary<string, Pool> _soundMap = new Dictionary<string, Pool>();
	}
}
