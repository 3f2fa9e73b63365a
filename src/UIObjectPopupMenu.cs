/*
 * Wraps a popup list component as a list of strings with add, remove and selection calls. It keeps
 * its own selected index beside the popup's value. InitUI subscribes the popup-menu callback's
 * OnChange to the popup's change event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIObjectPopupMenu : UIObjectButtonBase
{
    public UIObjectPopupMenu(string name, GameObject gameObject, UIBase parent)
        : base(name, gameObject)
    {
        _callback = gameObject.AddComponent<UICallbackPopupMenu>();
        _callback.UIObject = this;
        _parent = parent;
    }

    public override void InitUI()
    {
        base.InitUI();

        _popuplist = Object.GetComponent<UIPopupList>();
        if (_popuplist != null)
        {
            UICallbackPopupMenu callback = this.GetCallback<UICallbackPopupMenu>();
            EventDelegate eventdel = new EventDelegate(callback.OnChange);
            eventdel.target = callback;//幹了個reference, 可能機會造成memory leak
            _popuplist.onChange.Add(eventdel);
        }
    }

    protected override void DeInitUI()
    {
        _popuplist = null;

        base.DeInitUI();
    }

    /// <summary>
    /// For subclasses that attach their own callback component instead of the popup-menu one.
    /// </summary>
    protected UIObjectPopupMenu(string name, GameObject gameObject)
        : base(name, gameObject)
    {
    }

    public UICallbackPopupMenu CallbackPopupMenu
    {
        get { return (UICallbackPopupMenu)_callback; }
    }

    public UIPopupList PopupList
    {
        get { return _popuplist; }
    }

    public Color ItemTextColor
    {
        get { return _popuplist.textColor; }
        set { _popuplist.textColor = value; }
    }

    public int Count
    {
        get { return _popuplist.items.Count; }
    }

    public String this[int index]
    {
        get { return _popuplist.items[index]; }
        set { _popuplist.items[index] = value; }
    }

    public String[] ToArray()
    {
        return _popuplist.items.ToArray();
    }

    public bool Contains(String item)
    {
        return _popuplist.items.Contains(item);
    }

    public int IndexOf(String item)
    {
        return _popuplist.items.IndexOf(item);
    }

    /// <summary>
    /// Duplicates are refused, so every entry stays unique and IndexOf finds the only match.
    /// </summary>
    public bool Add(String item)
    {
        if (_popuplist.items.Contains(item))
            return false;

        _popuplist.items.Add(item);
        return true;
    }

    /// <summary>
    /// Adds each entry even after a duplicate, but sets the selection only when all entries were
    /// new. Given items a and b, AddList({"b", "c"}, 0) adds c, returns false and leaves the
    /// selection unchanged.
    /// </summary>
    public bool AddList(String[] items, int curSel)
    {
        bool ret = true;
        foreach (String v in items)
        {
            bool r = Add(v);
            if (!r)
                ret = r;
        }
        if (ret)
        {
            if (!SetCurSel(curSel))
                ret = false;
        }
        return ret;
    }

    public void Clear()
    {
        // Resets the popup's value along with the index, so the value does not name a cleared
        // entry.
        _popuplist.items.Clear();
        _popuplist.value = String.Empty;
        _curIndex = -1;
    }

    /// <summary>
    /// Neither removal touches _curIndex or the popup's value.
    /// </summary>
    public bool Remove(String item)
    {
        return _popuplist.items.Remove(item);
    }

    public bool RemoveAt(int index)
    {
        if (index < 0 || index >= this.Count)
            return false;

        _popuplist.items.RemoveAt(index);
        return true;
    }

    public int GetCurSel()
    {
        return _curIndex;
    }

    public bool SetCurSel(int index)
    {
        // Out-of-range indexes return false and leave the selection as it was.
        if (index < 0 || index >= this.Count)
            return false;

        _popuplist.value = this[index];
        _curIndex = index;

        return true;
    }

    public String GetCurSelAsString()
    {
        return _popuplist.value;
    }

    public bool SetCurSelAsString(String item)
    {
        if (!Contains(item))
            return false;

        _popuplist.value = item;
        _curIndex = IndexOf(item);

        return true;
    }

    protected UIPopupList _popuplist;
    /// <summary>
    /// Changed only by SetCurSel, SetCurSelAsString and Clear. A choice made through the popup
    /// itself changes its value but not this index here.
    /// </summary>
    protected int _curIndex = -1;
}
