/*
 * Abstract list box whose subclasses name three child objects, in the order list, scroll bar,
 * order. InitUI strips those names from its full path, finds each child under the remaining
 * prefix, and sets the scroll view's axis to match the scroll bar.
 */
using System;
using UnityEngine;

public abstract class UIObjectListBoxEx : UIObjectListBox
{
	public abstract string[] GetListObjNames();

	public UIObjectListBoxEx(string name, GameObject gameObject, UIBase parent) : base(name, gameObject, parent) {}
	public override void InitUI()
	{
		string[] objNames = GetListObjNames();

		//-- 실제 Asset에 OpenUI() 호출 시 전달된 UI 인스턴스의 이름이 들어간 상태
		//-- replace list object name
		foreach (string objName in objNames)
		{
			// A full name of Popup/ListBoxForStoreItem_List becomes Popup/, so each child is found
			// by that prefix plus its own name.
			if (_fullName.Contains(objName))
				_fullName = _fullName.Replace(objName, string.Empty);
		}

		GameObject listbox = GameObject.Find(_fullName + objNames[0]);
		GameObject scroll = GameObject.Find(_fullName + objNames[1]);
		GameObject order = GameObject.Find(_fullName + objNames[2]);

		_listbox = listbox.GetComponent<UIScrollView>();
		_scrollbar = scroll.GetComponent<UIScrollBar>();
		_order = order.GetComponent<UIOrder>();

		// Each branch fills only an unassigned scroll bar slot, and a bar is either horizontal or
		// not, so at most one branch runs.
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

		_boxCollider = this.Object.GetComponent<BoxCollider>();
	}
}
