/*
 * Wraps a texture component and its collider. Material, shader and main texture are pass-through
 * properties that throw when no texture component was found.
 */
using System;
using UnityEngine;

public class UIObjectTexture : UIObject
{
    public UIObjectTexture(string name, GameObject gameObject, UIBase parent)
        : base(name, gameObject)
    {
        _parent = parent;
    }

    /// <summary>
    /// Leaves the parent unset, for subclasses that assign their own.
    /// </summary>
    protected UIObjectTexture(string name, GameObject gameObject)
        : base(name, gameObject)
    {
    }

    public override void InitUI()
    {
        base.InitUI();

        _texture = Object.GetComponent<UITexture>();
        _boxCollider = Object.GetComponent<BoxCollider>();
    }

    protected override void DeInitUI()
    {
        _texture = null;

        base.DeInitUI();
    }

    public virtual UITexture Texture
    {
        get { return _texture; }
    }

    public Material Material
    {
        get { return _texture.material; }
        set { _texture.material = value; }
    }

    public Shader Shader
    {
        get { return _texture.shader; }
        set { _texture.shader = value; }
    }

    public Texture MainTexture
    {
        get { return _texture.mainTexture; }
        set { _texture.mainTexture = value; }
    }

    protected UITexture _texture;
}
