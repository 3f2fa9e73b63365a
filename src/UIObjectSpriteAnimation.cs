/*
 * Adds legacy Animation control to a sprite wrapper. InitUI takes the object's Animation component
 * and copies its states into a list in enumeration order. States can then be fetched by index as
 * well as by name.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class UIObjectSpriteAnimation : UIObjectSprite
{
    public UIObjectSpriteAnimation(string name, GameObject gameObject, UIBase parent)
        : base(name, gameObject, parent)
    {
    }

    public override void InitUI()
    {
        base.InitUI();

        // Enumerating needs the component, so an object without one makes the loop throw. The
        // state list is appended to and never cleared, not even by DeInitUI.
        _animation = Object.animation;
        foreach (AnimationState state in _animation)
        {
            _animationStates.Add(state);
        }
    }

    protected override void DeInitUI()
    {
        _animation = null;

        base.DeInitUI();
    }

    public Animation Animation
    {
        get { return _animation; }
    }

    public WrapMode WrapMode
    {
        get { return _animation.wrapMode; }
        set { _animation.wrapMode = value; }
    }

    public bool IsPlaying()
    {
        return _animation.isPlaying;
    }

    public bool IsPlaying(string aniName)
    {
        return _animation.IsPlaying(aniName);
    }

    public bool Play(string aniName)
    {
        // Returns the Animation.Play result, which is false when the clip cannot be played.
        return _animation.Play(aniName);
    }

    public void Stop(string aniName)
    {
        _animation.Stop(aniName);
    }

    public int GetStateCount()
    {
        return _animationStates.Count;
    }

    public AnimationState GetStateAt(int index)
    {
        // Out-of-range indexes return null; the name overload goes to the Animation indexer
        // instead.
        if (index < 0 || index >= _animationStates.Count)
            return null;

        return _animationStates[index];
    }

    public AnimationState GetStateAt(string aniName)
    {
        return _animation[aniName];
    }

    protected Animation _animation;
    protected List<AnimationState> _animationStates = new List<AnimationState>();
}
