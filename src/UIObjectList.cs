/*
 * Wraps an NGUI scroll view whose grid child holds items built from a prefab. Each added item is
 * wired to drag the scroll view and given its data, then every item is laid out again and the
 * scroll view is reset. Centering on the middle item uses UICenterOnChild, which is switched off
 * while dragging. InitUI must run before the other members.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIObjectList : UIObject
{
	private UIScrollView _scrollView;
	private List<UIObjectListItem> _items;
	private UIGrid _grid;
	private UICenterOnChild _centerOnChild;
	
	private UIListOrder _order;

	private GameObject _itemPrefab;
	public GameObject _ItemPrefab
	{
		private get
		{
			return _itemPrefab;
		}
		set
		{
			// A null prefab is logged and ignored, so the earlier prefab stays set.
			if (null == value)
			{
				DebugEx.LogError("UIObjectList::_ItemPrefab, Item Prefab is null.", false);
				return;
			}
			_itemPrefab = value;
		}
	}

	public UIObjectList(string name, GameObject gameObject, UIBase parent) : base(name, gameObject, parent)
	{
	}

	public override void InitUI()
	{
		base.InitUI();
		_order = new UIListOrder();
		_items = new List<UIObjectListItem>();
		_grid = Object.GetComponentInChildren<UIGrid>();
		_centerOnChild = Object.GetComponentInChildren<UICenterOnChild>();
		_scrollView = Object.GetComponent<UIScrollView>();
		_scrollView.onDragStarted = OnDragStarted;
		_scrollView.onDragFinished = OnDragFinished;
	}

	protected override void DeInitUI()
	{
        _items.Clear();
        _items = null;
        _grid = null;
        _order = null;
        _scrollView = null;
        _centerOnChild = null;
        base.DeInitUI();
	}

    public int Count()
    {
        return _items.Count;
    }

	public void AddItem(object data, bool isReverse)
	{
		if (!IsItemPrefabExists())
		{
			return;
		}
		GameObject itemObject = NGUITools.AddChild(_grid.gameObject, _ItemPrefab);
		UIObjectListItem item = itemObject.GetComponent<UIObjectListItem>();
		UIDragScrollView dragScrollView = itemObject.GetComponent<UIDragScrollView>();
		// An item prefab without UIDragScrollView gets one, so dragging on an item scrolls the
		// list.
		if (null == dragScrollView)
		{
			dragScrollView = itemObject.AddComponent<UIDragScrollView>();
		}
		dragScrollView.scrollView = _scrollView;

		item.InitData(data);

		AddItem(item);

		Reposition(isReverse);
	}

	public void CenterOnSmooth()
	{
		CenterOn(8f);
	}

	public void CenterOnRough()
	{
		// A very high spring strength makes the move almost instant; the finished callback then
		// restores 8.
		CenterOn(10000f);
	}

	public void Recenter()
	{
		_centerOnChild.Recenter();
	}

	public void MoveHorizontalCenter()
	{
		if (Count() == 0)
		{
			return;
		}
		Vector3 moveVector = _scrollView.transform.localPosition;
		// The current x offset is undone first, so x returns to 0 before the centering move.
		if (moveVector.x != 0f)
		{
			moveVector.x *= -1f;
			_scrollView.MoveRelative(new Vector3(moveVector.x, 0f, 0f));
		}
		_scrollView.MoveRelative(GetHorizontalCenterPos());
	}
	
	public void Clear()
	{
		foreach (var item in _items)
		{
			UnityEngine.Object.Destroy(item.gameObject);
		}
		_items.Clear();
	}

	private void OnCenterOnRoughFinished()
	{
		_centerOnChild.springStrength = 8f;
	}

	private void CenterOn(float strength)
	{
		Transform target = GetListCenterTrans();
		if (null == target)
		{
			return;
		}
		_centerOnChild.springStrength = strength;
		_centerOnChild.onFinished = OnCenterOnRoughFinished;
		_centerOnChild.CenterOn(target);
	}

	private Vector3 GetHorizontalCenterPos()
	{
		Transform target = GetListCenterTrans();
		if (null == target)
		{
			DebugEx.LogError("UIObjectList::GetHorizontalCenterPos() No List Item", false);
			return Vector3.zero;
		}
		Vector3 localPos = target.localPosition;
		var count = Count();
		// With an even count the chosen index is the right one of the two middle items, so half a
		// cell is taken off to aim between them. If item 2 of 4 sits at x 200 with cellWidth 100,
		// the target is 150 and the move is -150.
		if (count % 2 == 0)
		{
			localPos.x -= _grid.cellWidth * 0.5f;
		}
		return new Vector3(localPos.x * -1f, 0f, 0f);
	}

	private Transform GetListCenterTrans()
	{
		int count = Count();
		if (count <= 0)
		{
			return null;
		}
		int index = 0;
		// count / 2 picks index 1 for 3 items and 2 for 4.
		if (count > 1)
		{
			index = count / 2;
		}
		return _items[index].transform;
	}

	private void AddItem(UIObjectListItem item)
	{
		_items.Add(item);
	}

	private bool IsItemPrefabExists()
	{
		if (null == _ItemPrefab)
		{
			DebugEx.LogError("UIObjectList::GetHorizontalCenterPos() No List Item", false);
			return false;
		}
		return true;
	}

	private void Reposition(bool isReverse)
	{
		_order.Reposition(_items, _grid.cellWidth, _grid.cellHeight, _grid.arrangement, isReverse);
		_scrollView.ResetPosition();
	}

	private void OnDragStarted()
	{
		_centerOnChild.enabled = false;
	}
	
	private void OnDragFinished()
	{
		_centerOnChild.enabled = true;
	}
}
