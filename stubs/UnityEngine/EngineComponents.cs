// Stand-in for Unity's built-in components (Animation, AudioSource, AudioListener, Camera, renderers,
// MeshFilter): they keep their values and time; nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Named clips of a set length, played on scaled time.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public AnimationClip[] clips = new AnimationClip[0];
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		List<AnimationState> states;

		List<AnimationState> States
		{
			get
			{
				if (states == null)
					states = clips.Concat(new[] { clip }).Where(c => c != null).Distinct()
						.Select(c => new AnimationState { owner = this, clip = c }).ToList();
				return states;
			}
		}

		public AnimationState this[string name] { get { return States.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return States.GetEnumerator(); }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
		public bool isPlaying { get { return States.Any(s => s.IsPlaying); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.IsPlaying; }
		public bool Play() { return clip != null && Play(clip.name); }

		/// <summary>Plays the named clip from its start, stopping the others.</summary>
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState other in States) other.playing = false;
			s.playing = true;
			s.start = Time.time;
			return true;
		}

		public void Stop() { foreach (AnimationState s in States) s.playing = false; }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.playing = false; }
		public void Rewind() { foreach (AnimationState s in States) s.start = Time.time; }
		internal override void OnActivate() { if (playAutomatically) Play(); }
	}

	public class AnimationState
	{
		internal Animation owner;
		internal bool playing;
		internal float start;
		public AnimationClip clip { get; internal set; }
		public string name { get { return clip.name; } }
		public float length { get { return clip.length; } }
		public float speed = 1;

		internal bool IsPlaying
		{
			get
			{
				WrapMode mode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : owner.wrapMode;
				bool endless = mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever;
				return playing && owner.isActiveAndEnabled && (endless || (Time.time - start) * speed < clip.length);
			}
		}
	}

	/// <summary>Plays clips for their length on real time; Play prints what plays to standard output.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool playOnAwake = true;
		public bool mute;
		float playedAt = -1;

		public bool isPlaying
		{
			get { return playedAt >= 0 && isActiveAndEnabled && clip != null && (loop || Time.realtimeSinceStartup - playedAt < clip.length); }
		}

		public void Play()
		{
			if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
			playedAt = Time.realtimeSinceStartup;
			Print(clip, volume);
		}

		public void Stop() { playedAt = -1; }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { Print(clip, volume * volumeScale); }

		void Print(AudioClip played, float v)
		{
			if (!mute && played != null) Console.WriteLine("Sound: play " + played.name + " (volume " + v.ToString(CultureInfo.InvariantCulture) + ")");
		}

		internal override void OnActivate() { if (playOnAwake) Play(); }
	}

	public class AudioListener : Behaviour { }

	public class Camera : Behaviour
	{
		public float depth;
		public float fieldOfView = 60;
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The first active enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return EngineHost.objects.Where(g => g.live && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		/// <summary>Perspective projection onto the screen in pixels; z is the depth before the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			// The projection is always perspective and always full screen: rect and
			// orthographicSize are ignored. Unity maps into the camera's viewport rect and
			// projects orthographic cameras without dividing by depth.
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(Screen.width / 2f + p.x * f / p.z, Screen.height / 2f + p.y * f / p.z, p.z);
		}
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
		bool instanced;

		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }

		/// <summary>The first material, copied on first use so changes stay with this renderer.</summary>
		public Material material
		{
			get
			{
				if (materials.Length == 0 || materials[0] == null) return null;
				if (!instanced) { materials[0] = new Material(materials[0]); instanced = true; }
				return materials[0];
			}
			set { materials = new[] { value }; instanced = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		/// <summary>
		/// A plain field here. In Unity, reading MeshFilter.mesh gives a copy of the shared mesh
		/// made for this filter.
		/// </summary>
		public Mesh mesh;
	}
}
