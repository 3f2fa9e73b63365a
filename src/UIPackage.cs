/*
 * Base for a UI package entity that, on Awake, turns each direct child into a layout component
 * chosen by the child's name. GetLayout hands the layouts out by type name. Destroy empties and
 * drops the layout table before the base teardown.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public abstract class UIPackage : UI.EntityBase
{
    protected UIPackage()
    {
    }

    /// <summary>
    /// Unknown names log an error, pause the editor and return null; a layout of another type also
    /// gives null.
    /// </summary>
    public T GetLayout<T>(string layoutName) where T:UILayout
    {
        if (!_layouts.ContainsKey(layoutName))
        {
            Debug.LogError(layoutName + " is invalid");
            Debug.Break();
            return null;
        }

        return _layouts[layoutName] as T;
    }

    protected override void Awake()
    {
        base.Awake();
        CreateLayouts();
    }

    protected override void Destroy()
    {
        _layouts.Clear();
        _layouts = null;
        base.Destroy();
    }

    /// <summary>
    /// Prefix joined to child names to resolve layout types; override it to look them up in another
    /// namespace.
    /// </summary>
    virtual protected String GetNameSpace()
    {
        return "UI.";
    }

    private UILayout CreateLayout(GameObject layoutObject, Type layoutType)
    {
        // The added component is tied back to this package through _Parent. A type that is not a
        // UILayout gives null here, and AddLayout rejects it.
        UILayout layout = layoutObject.AddComponent(layoutType) as UILayout;
        if (null != layout)
        {
            layout._Parent = this;
        }
        return layout;
    }

    private void AddLayout(string layoutName, UILayout layout)
    {
        if (null == layout)
        {
            Debug.LogError("null == layout");
            Debug.Break();
            return;
        }
        // A second child resolving to the same type name is logged and ignored, keeping the first.
        if (_layouts.ContainsKey(layoutName))
        {
            Debug.LogError(layoutName + " Already exist");
            Debug.Break();
            return;
        }
        _layouts.Add(layoutName, layout);
    }

    private void CreateLayouts()
    {
        for (int i = 0; i < this.transform.childCount; ++i)
        {
            Transform child = this.transform.GetChild(i);
            // With the default prefix, a child named "Login" resolves to UI.Login and is stored
            // under "Login", the type's short name; children with no matching type are skipped.
            Type type = Type.GetType(this.GetNameSpace() + child.name);
            if (null == type)
            {
                continue;
            }
            AddLayout(type.Name, CreateLayout(child.gameObject, type));
        }
    }

    protected Dictionary<String, UILayout> _layouts = new Dictionary<String, UILayout>();
}
