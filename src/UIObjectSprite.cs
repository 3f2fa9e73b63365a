/*
 * Wraps a sprite component and can turn its object into a drag handle for a layout.
 * CreateDragObject must run before the drag properties are used. It adds a collider and a drag
 * component when they are missing, then points the drag at the layout.
 */
using System;

using UnityEngine;

public class UIObjectSprite : UIObject
{
    public UIObjectSprite(string name, GameObject gameObject, UIBase parent)
        : base(name, gameObject)
    {
        _parent = parent;
    }

    public override void InitUI()
    {
        base.InitUI();

        _sprite = Object.GetComponent<UISprite>();
        _boxCollider = Object.GetComponent<BoxCollider>();
    }

    protected override void DeInitUI()
    {
        _sprite = null;

        base.DeInitUI();
    }

    public virtual UISprite Sprite
    {
        get { return _sprite; }
    }

    public UIAtlas Atlas
    {
        get { return _sprite.atlas; }
        set { _sprite.atlas = value; }
    }

    public String SpriteName
    {
        get { return _sprite.spriteName; }
        set { _sprite.spriteName = value; }
    }

    public Color Color
    {
        get { return _sprite.color; }
        set { _sprite.color = value; }
    }

    public float Alpha
    {
        get { return _sprite.alpha; }
        set { _sprite.alpha = value; }
    }

    public void CreateDragObject(UILayout dragLayout)
    {
        // A collider is added only when none exists, so the object can receive the drag.
        if(this.Collider == null)
        {
            _boxCollider = UIBase.AddBoxCollider(this.Object, true);
        }

        // Repeat calls reuse the drag component and only change the target layout.
        if(_dragObject == null)
        {
            _dragObject = Object.AddComponent<UIDragObject>();
        }

        this.DragLayout = dragLayout;
    }

    public UIDragObject DragObject
    {
        get { return _dragObject; }
    }

    public UILayout DragLayout
    {
        get { return _dragLayout; }
        // Ignored until CreateDragObject has created the drag component; a null layout clears the
        // drag target.
        set
        {
            if (_dragObject != null)
            {
                _dragLayout = value;
                if (_dragLayout != null)
                {
                    _dragObject.target = _dragLayout.gameObject.transform;
                }
                else
                {
                    _dragObject.target = null;
                }
            }
        }
    }

    /// <summary>
    /// These throw while no drag component exists.
    /// </summary>
    public UIDragObject.DragEffect DragEffect
    {
        get { return _dragObject.dragEffect; }
        set { _dragObject.dragEffect = value; }
    }

    public float DragMomentumAmount
    {
        get { return _dragObject.momentumAmount; }
        set { _dragObject.momentumAmount = value; }
    }

    /// <summary>
    /// Read-only sizes taken from the sprite and returned as float.
    /// </summary>
    public float _Height
    {
        get { return _sprite.height; }
    }

    public float _Width
    {
        get { return _sprite.width; }
    }

    public float _FillAmount
    {
        get { return _sprite.fillAmount; }
        set { _sprite.fillAmount = value; }
    }

    protected UISprite _sprite;
    protected UIDragObject _dragObject;
    protected UILayout _dragLayout;
}
