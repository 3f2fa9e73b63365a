/*
 * Wraps a toggle component. The constructor attaches a toggle callback component, InitUI finds the
 * toggle, and Group and Checked read and write it directly.
 */
using System;
using UnityEngine;

public class UIObjectToggle : UIObjectButtonBase
{
    public UIObjectToggle(string name, GameObject gameObject, UIBase parent)
        : base(name, gameObject)
    {
        _callback = gameObject.AddComponent<UICallbackToggle>();
        _callback.UIObject = this;
        _parent = parent;
    }

    public override void InitUI()
    {
        base.InitUI();

        _toggle = Object.GetComponent<UIToggle>();
    }

    protected override void DeInitUI()
    {
        _toggle = null;

        base.DeInitUI();
    }

    /// <summary>
    /// Skips creating the toggle callback, for subclasses that attach their own.
    /// </summary>
    protected UIObjectToggle(string name, GameObject gameObject)
        : base(name, gameObject)
    {
    }

    public UICallbackToggle CallbackToggle
    {
        get { return (UICallbackToggle)_callback; }
    }

    public UIToggle Toggle
    {
        get { return _toggle; }
    }

    public int Group
    {
        get { return _toggle.group; }
        set { _toggle.group = value; }
    }

    public bool Checked
    {
        get { return _toggle.value; }
        set { _toggle.value = value; }
    }

    protected UIToggle _toggle;
}
