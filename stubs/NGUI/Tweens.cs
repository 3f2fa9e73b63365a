// Stand-in for NGUI's UIPlayTween and UIPlaySound: settings kept; no tween runs and no sound plays.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// There are no tweens to play, so Play ends at once and runs onFinished.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
	public int tweenGroup;
	public bool resetOnPlay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	public void Play(bool forward)
	{
		EventDelegate.Execute(onFinished);
	}
}

public class UIPlaySound : MonoBehaviour
{
	public enum Trigger { OnClick, OnPress, OnRelease }

	public AudioClip audioClip;
	public Trigger trigger;
}
