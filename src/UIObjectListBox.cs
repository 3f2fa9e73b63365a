/*
 * Wraps a scroll view, an optional scroll bar and an order container into a list of item objects,
 * each built from a prefab and carrying one data value. InitUI finds the three child objects and
 * matches the scroll direction and the layout arrangement to the scroll bar's fill direction.
 * AddItem instantiates the prefab under the order object and wraps it in a UIItemData whose clicks
 * and tooltips go to the list box's callback. It then trims the list to MaxItemCount and
 * repositions. The selection is an index into _items that Remove, RemoveAll and the trimming step
 * keep in step with the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIObjectListBox : UIObject
{
    /// <summary>
    /// Adds the list-box callback component to the root object and points it back at this wrapper;
    /// AddItem later reads it through GetCallback to route item events.
    /// </summary>
    public UIObjectListBox(string name, GameObject gameObject, UIBase parent)
        : base(name, gameObject)
    {
        _callback = gameObject.AddComponent<UICallbackListBox>();
        _callback.UIObject = this;
        _parent = parent;
    }

    public override void InitUI()
    {
        base.InitUI();

        string[] path = new string[3];
        path[0] = "ListBox";
        path[1] = "ScrollBar";
        path[2] = "ListBox/Order";

        // All three lookups are relative to this object, and each result is dereferenced without a
        // null check, so the object must contain ListBox, ScrollBar and ListBox/Order.
        GameObject go_listbox = FindGameObject_LoaclName(path[0]);
        GameObject go_scrollbar = FindGameObject_LoaclName(path[1]);
        GameObject go_order = FindGameObject_LoaclName(path[2]);

        _listbox = go_listbox.GetComponent<UIScrollView>();
        _scrollbar = go_scrollbar.GetComponent<UIScrollBar>();
        _order = go_order.GetComponent<UIOrder>();

        // A scroll bar is wired in only when the scroll view has none for that axis. The other
        // axis is then cleared and the order arrangement follows, so items line up in the
        // direction the bar scrolls.
        if (_scrollbar != null)
        {
            if (IsHorizontal(_scrollbar) && _listbox.horizontalScrollBar == null)
            {
                _listbox.horizontalScrollBar = _scrollbar;
                _listbox.verticalScrollBar = null;
                _listbox.movement = UIScrollView.Movement.Horizontal;
                _order.arrangement = UIOrder.Arrangement.Horizontal;
            }
            if (!IsHorizontal(_scrollbar) && _listbox.verticalScrollBar == null)
            {
                _listbox.horizontalScrollBar = null;
                _listbox.verticalScrollBar = _scrollbar;
                _listbox.movement = UIScrollView.Movement.Vertical;
                _order.arrangement = UIOrder.Arrangement.Vertical;
            }
        }

        _boxCollider = Object.GetComponent<BoxCollider>();
    }

    /// <summary>
    /// Only left-to-right and right-to-left fills count as horizontal; every other fill direction
    /// is treated as vertical.
    /// </summary>
    protected bool IsHorizontal(UIScrollBar scrollBar)
    {
        bool bHorizontal = false;
        UIProgressBar.FillDirection fillDirection = scrollBar.fillDirection;
        if (fillDirection == UIProgressBar.FillDirection.LeftToRight || fillDirection == UIProgressBar.FillDirection.RightToLeft)
            bHorizontal = true;
        return bHorizontal;
    }

    protected override void DeInitUI()
    {
        // Disposes every item, which destroys their objects, before the component references are
        // dropped.
        RemoveAll();
        _order = null;
        _scrollbar = null;
        _listbox = null;

        base.DeInitUI();
    }

    public enum SortType
    {
        Direction,
        Reverse,
        Ascending,
        Descending
    }

    public UICallbackListBox CallbackListBox
    {
        get { return (UICallbackListBox)_callback; }
    }

    public UIScrollView ListBox
    {
        get { return _listbox; }
    }

    public UIScrollBar ScrollBar
    {
        get { return _scrollbar; }
    }

    /// <summary>
    /// Reads 0 and ignores writes when there is no scroll bar.
    /// </summary>
    public float ScrollBarValue
    {
        get { return _scrollbar == null ? 0 : _scrollbar.value; }
        set
        {
            if ((_scrollbar == null))
                return;
            _scrollbar.value = value;
        }
    }

    /// <summary>
    /// Setting the sort reorders the items at once through UpdataItem.
    /// </summary>
    public UIObjectListBox.SortType Sort
    {
        get { return _sortType; }
        set
        {
            _sortType = value;
            UpdataItem();
        }
    }

    public UIOrder Order
    {
        get { return _order; }
    }

    public UnityEngine.Object UnityObject
    {
        get { return _unityObject; }
        set { _unityObject = value; }
    }

    public string StreamDataName
    {
        get { return _streamDataName; }
        set { _streamDataName = value; }
    }

    public UIScrollView.DragEffect DragEffect
    {
        get { return _listbox.dragEffect; }
        set { _listbox.dragEffect = value; }
    }

    /// <summary>
    /// Twice the number of cells that fit across the panel's clip width (z) or height (w), rounded
    /// up. A 500-wide clip with 200-wide cells gives ceil(500 / 200 * 2) = 5. Returns -1 when the
    /// scroll view has no UIPanel.
    /// </summary>
    public int MinItemCount
    {
        get
        {
            UIPanel panel = _listbox.gameObject.GetComponent<UIPanel>();
            if (panel != null)
            {
                if (_order.arrangement == UIOrder.Arrangement.Horizontal)
                {
                    return (int)Math.Ceiling(
                        panel.baseClipRegion.z / _order.cellWidth * 2);
                }
                else if (_order.arrangement == UIOrder.Arrangement.Vertical)
                {
                    return (int)Math.Ceiling(
                        panel.baseClipRegion.w / _order.cellHeight * 2);
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// Writes are clamped up to MinItemCount, so with a minimum of 5, setting 3 stores 5. Without a
    /// panel the limit becomes -1, which means unlimited. Each write trims excess items and
    /// repositions through ReSizeItem.
    /// </summary>
    public int MaxItemCount
    {
        get { return _maxitemcount; }
        set
        {
            UIPanel panel = _listbox.gameObject.GetComponent<UIPanel>();
            int minitemcount = this.MinItemCount;
            if (panel == null || minitemcount < 0)
            {
                _maxitemcount = -1;
                return;
            }

            if (_order.arrangement == UIOrder.Arrangement.Horizontal)
            {
                _maxitemcount = Math.Max(value, minitemcount);
            }
            if (_order.arrangement == UIOrder.Arrangement.Vertical)
            {
                _maxitemcount = Math.Max(value, minitemcount);
            }
            this.ReSizeItem(true);
        }
    }

    public int Count
    {
        get { return _items.Count; }
    }

    /// <summary>
    /// Out-of-range indexes, including the -1 of no selection, give null instead of throwing;
    /// GetCurSelAsItemData relies on this.
    /// </summary>
    public UIObjectListBox.UIItemData this[int index]
    {
        get
        {
            if (index < 0 || index >= this.Count)
                return null;
            return _items[index];
        }
    }

    public UIObjectListBox.UIItemData[] ToArray()
    {
        return _items.ToArray();
    }

    public bool Contains(UIObjectListBox.UIItemData item)
    {
        return _items.Contains(item);
    }

    public int IndexOf(UIObjectListBox.UIItemData item)
    {
        return _items.IndexOf(item);
    }

    public void UpdataItem()
    {
        // Direction lays items out in list order and Reverse from the last item back.
        switch (this._sortType)
        {
            case UIObjectListBox.SortType.Direction:
                {
                    _order.Reposition(_items, false);
                    break;
                }
            case UIObjectListBox.SortType.Reverse:
                {
                    _order.Reposition(_items, true);
                    break;
                }
            // The sorted modes move no item objects. They sort the data values by their ToString
            // text and hand them back to the items in list order. With data "b", "a", "c", items 0
            // to 2 end up holding "a", "b", "c", and Descending then positions item 2 first,
            // giving "c", "b", "a".
            case UIObjectListBox.SortType.Ascending:
            case UIObjectListBox.SortType.Descending:
                {
                    List<object> list = new List<object>();
                    for (int index = 0; index < _items.Count; ++index)
                    {
                        list.Add(_items[index].Data);
                    }

                    list.Sort(this.SortByItemData);

                    for (int index = 0; index < _items.Count; ++index)
                    {
                        _items[index].Data = list[index];
                    }

                    _order.Reposition(_items, _sortType == UIObjectListBox.SortType.Descending ? true : false);
                }
                break;
        }
    }

    /// <summary>
    /// Subclasses can override this to wrap items in a derived UIItemData type; AddItem calls it
    /// before InitUI.
    /// </summary>
    virtual protected UIObjectListBox.UIItemData NewItemData(GameObject item, object data)
    {
        return new UIObjectListBox.UIItemData(item, data, this);
    }

    /// <summary>
    /// Null values compare as empty text, so they sort before any non-empty string.
    /// </summary>
    protected int SortByItemData(object a, object b)
    {
        string a_str = string.Empty;
        string b_str = string.Empty;

        if (a != null)
            a_str = a.ToString();
        if (b != null)
            b_str = b.ToString();

        return string.Compare(a_str, b_str);
    }

    /// <summary>
    /// Index of the item whose GameObject is the first child of the Order transform that an item
    /// still owns (a removed item's object stays a child until the end of the frame), or -1.
    /// </summary>
    protected int GetFirstIndex()
    {
        foreach (Transform child in _order.transform)
        {
            for (int i = 0; i < _items.Count; i++)
            {
                if (_items[i].Object == child.gameObject)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// When a limit is set and exceeded, removes Count - MaxItemCount items one at a time; with a
    /// limit of 5 and 7 items, two are removed. Each Remove skips the layout update, so positioning
    /// happens once at the end.
    /// </summary>
    protected void ReSizeItem(bool isUpdate)
    {
        if (_maxitemcount >= 0 && _maxitemcount < this.Count)
        {
            // The selected item is remembered by reference and looked up again afterwards, so the
            // selection follows the item, or becomes -1 if that item was removed.
            UIObjectListBox.UIItemData olditem = GetCurSelAsItemData();

            switch (_sortType)
            {
                case UIObjectListBox.SortType.Ascending:
                case UIObjectListBox.SortType.Descending:
                    {
                        // In the sorted modes list order says nothing about age, so the item whose
                        // object comes first among the order's children is removed instead of
                        // index 0.
                        for (int i = this.Count - this.MaxItemCount; i > 0; i--)
                        {
                            int index = GetFirstIndex();
                            if (index < 0)
                                break;
                            this.Remove(index, false);
                        }
                    }
                    break;
                default:
                    {
                        for (int i = this.Count - this.MaxItemCount; i > 0; i--)
                        {
                            // Otherwise the front of the list goes, which is the earliest added
                            // item still present.
                            this.Remove(0, false);
                        }
                    }
                    break;
            }

            SetCurSelAsItemData(olditem);
        }

        if (isUpdate)
            UpdataItem();
    }

    /// <summary>
    /// Returns null without creating anything when the prefab, the stream data name or the order
    /// object is missing.
    /// </summary>
    public UIObjectListBox.UIItemData AddItem(object itemdata, bool isUpdate)
    {
        if (_unityObject == null || _streamDataName == string.Empty || _order == null)
        {
            return null;
        }

        // The copy is placed at the origin, renamed back to the prefab's name, and attached under
        // the order object before it is wrapped.
        GameObject go = UnityEngine.Object.Instantiate(this._unityObject, Vector3.zero, Quaternion.identity) as GameObject;
        if (go != null)
        {
            go.name = this._unityObject.name;
            UIBase.AttachPrefab(this._order.gameObject, go);
            UIObjectListBox.UIItemData item = NewItemData(go, itemdata);
            item.InitUI();
            // Both item events go to the list box's own callback component, so listeners subscribe
            // there rather than on each item.
            item.onItemClick = new UIObjectListBox.UIItemData.fnOnItemClick(this.GetCallback<UICallbackListBox>().OnItemClick);
            item.onItemTooltip = new UIObjectListBox.UIItemData.fnOnItemTooltip(this.GetCallback<UICallbackListBox>().OnItemTooltip);

            _items.Add(item);

            // The new item is counted before trimming, so adding past the limit evicts an item in
            // the same call.
            ReSizeItem(isUpdate);

            return item;
        }

        return null;
    }

    /// <summary>
    /// Disposes the item, which destroys its GameObject. The selection is cleared when it was this
    /// exact index, and moves down one when it was a later one.
    /// </summary>
    public bool Remove(int index, bool isUpdate)
    {
        if (index < 0 || index >= _items.Count)
        {
            return false;
        }

        UIObjectListBox.UIItemData item = _items[index];
        if (!_items.Remove(item))
            return false;

        item.Dispose();

        if (isUpdate)
            UpdataItem();

        // With the selection at 4, removing index 2 moves it to 3, removing index 4 clears it, and
        // removing index 6 leaves it at 4.
        if (_curIndex == index)
            _curIndex = -1;
        else if (_curIndex > index)
            _curIndex--;

        return true;
    }

    public void RemoveAll()
    {
        // Clears the selection, then destroys every item's object through Dispose before emptying
        // the list.
        _curIndex = -1;
        foreach (UIObjectListBox.UIItemData item in _items)
        {
            item.Dispose();
        }
        _items.Clear();
    }

    public int GetCurSel()
    {
        return _curIndex;
    }

    public void SetCurSel(int index)
    {
        // Out-of-range values, negatives included, clear the selection instead of failing.
        if (index < 0 || index >= this.Count)
            _curIndex = -1;
        else
            _curIndex = index;
    }

    public UIObjectListBox.UIItemData GetCurSelAsItemData()
    {
        return this[_curIndex];
    }

    public void SetCurSelAsItemData(UIObjectListBox.UIItemData item)
    {
        // Null, or an item not in this list, clears the selection.
        if (item == null || this.Contains(item) == false)
            _curIndex = -1;
        else
            _curIndex = this.IndexOf(item);
    }

    protected UIObjectListBox.SortType _sortType;

    protected UIScrollView _listbox;
    protected UIScrollBar _scrollbar;
    protected UIOrder _order;

    /// <summary>
    /// The prefab that each new item is instantiated from.
    /// </summary>
    protected UnityEngine.Object _unityObject;

    // curr item
    protected int _curIndex = -1;
    // item list
    protected List<UIObjectListBox.UIItemData> _items = new List<UIObjectListBox.UIItemData>();
    // item object data
    protected string _streamDataName = string.Empty;
    // items max count
    protected int _maxitemcount = -1;

    /// <summary>
    /// Wraps one instantiated item object and its data value. The constructor registers a callback
    /// component whose click and tooltip events are forwarded to onItemClick and onItemTooltip.
    /// Dispose destroys the object.
    /// </summary>
    public class UIItemData : UIObject
    {
        public UIItemData(GameObject item, object data, UIBase parent)
            : base(item)
        {
            // Appends the wrapper's Instance value to the object's name, and builds Name from it
            // as a path under ListBox/Order.
            item.name = item.name + "_" + this.Instance;
            this.Name = "ListBox/Order/" + item.name;
            this._fullName = UIBase.GetHierarchy(item);

            _callback = item.AddComponent<UICallbackBase>();
            _callback.UIObject = this;
            _callback.onClick = new UICallbackBase.fnOnClick(this.OnClick);
            _callback.onTooltip = new UICallbackBase.fnOnTooltip(this.OnTooltip);

            this._parent = parent;

            _boxCollider = item.GetComponent<BoxCollider>();

            this._data = data;
        }

        protected override void OnDispose()
        {
            // Captures the object before the base teardown so it can still be destroyed
            // afterwards. Unity destroys it at the end of the frame, which is why GetFirstIndex
            // can still meet it as a child.
            UnityEngine.Object go = this.Object;
            base.OnDispose();
            UnityEngine.Object.Destroy(go);
        }

        public override void InitUI()
        {
            base.InitUI();
        }

        protected override void DeInitUI()
        {
            this._data = null;

            base.DeInitUI();
        }

        public delegate void fnOnItemClick(UIObjectListBox.UIItemData item);
        public delegate void fnOnItemTooltip(bool show, UIObjectListBox.UIItemData item);

        virtual public object Data
        {
            get { return this._data; }
            set { this._data = value; }
        }

        public override string ToString()
        {
            if (this._data == null)
                return string.Empty;

            return this._data.ToString();
        }

        virtual protected void OnClick()
        {
            // Forwards only when a handler is set; AddItem sets both handlers to the list box's
            // callback.
            if (onItemClick != null)
                onItemClick(this);
        }

        virtual protected void OnTooltip(bool show)
        {
            if (onItemTooltip != null)
                onItemTooltip(show, this);
        }

        /// <summary>
        /// Defaults to an empty action so callers can invoke it without a null check; nothing in
        /// this class calls it.
        /// </summary>
        public Action<object> OnCustomClick = _ => { };

        protected object _data;
        public fnOnItemClick onItemClick;
        public fnOnItemTooltip onItemTooltip;
    }
}
