/*
 * A slider wrapper that also keeps the object's BoxCollider, which it looks up after the base
 * setup.
 */
using System;

using UnityEngine;

public class UIObjectProgressBar : UIObjectSlider
{
    public UIObjectProgressBar(string name, GameObject gameObject, UIBase parent)
        : base(name, gameObject, parent)
    {
    }

    public override void InitUI()
    {
        base.InitUI();

        _boxCollider = Object.GetComponent<BoxCollider>();
    }
}
