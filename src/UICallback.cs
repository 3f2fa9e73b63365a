using System;
using UnityEngine;

/// <summary>
/// Forwards Unity messages to virtual hooks and NGUI event messages to public delegates. An event
/// whose delegate is null is ignored.
/// </summary>
public class UICallbackBase : MonoBehaviour
{
    void Awake()
    {
        OnInit();
    }

    void Start()
    {
        OnStart();
    }

    void Update()
    {
        OnUpdate();
    }

    void OnDestroy()
    {
        OnDeInit();
    }

    protected virtual void OnInit() {}
    protected virtual void OnDeInit() {}
    protected virtual void OnStart() {}
    protected virtual void OnUpdate() {}  

	/// <summary>
	/// Delegates are plain fields, so assigning replaces earlier handlers; += adds one.
	/// </summary>
	public delegate void fnOnHover (bool isOver);
	public fnOnHover onHover;

	public delegate void fnOnPress (bool isDown);
	public fnOnPress onPress;

	public delegate void fnOnClick ();
	public fnOnClick onClick;    

	protected virtual void OnClick()
	{
		if (onClick != null) onClick();
	}

	protected virtual void OnPress(bool isDown)
	{
		if (onPress != null) onPress(isDown);
	}

	public delegate void fnOnDoubleClick ();
	public fnOnDoubleClick onDoubleClick;

	public delegate void fnOnSelect (bool selected);
	public fnOnSelect onSelect;

	public delegate void fnOnDrag (Vector2 delta);
	public fnOnDrag onDrag;

	public delegate void fnOnDrop (GameObject drag);
	public fnOnDrop onDrop;    

	public delegate void fnOnInput (string text);
	public fnOnInput onInput;

	public delegate void fnOnTooltip (bool show);
	public fnOnTooltip onTooltip;

	protected virtual void OnTooltip(bool show)
	{
		if (onTooltip != null) onTooltip(show);
	}

	public delegate void fnOnScroll (float delta);
	public fnOnScroll onScroll;

    public delegate void fnOnKey(KeyCode key);
    public fnOnKey onKey;

    public delegate void fnOnEnable();
    public fnOnEnable onEnable;

	public delegate void fnOnDisable();
	public fnOnDisable onDisable;

	protected UIObject _uiObject;
    /// <summary>
    /// Links the relay to its wrapper; subclasses cast it to their own wrapper type.
    /// </summary>
    public virtual UIObject UIObject { get { return _uiObject; } set { _uiObject = value; } }

    public delegate void fnOnFinished();
    public fnOnFinished onFinished;
    public void OnFinished() { if (onFinished != null) onFinished(); }
}

public class UICallbackInput : UICallbackBase
{
    public delegate void fnOnSubmit();
    public fnOnSubmit onSubmit;

    protected virtual void OnInput(string text)
    {
        if (onInput != null) onInput(text);
    }

    public virtual void OnSubmit()
    {
        if (onSubmit != null) onSubmit();
    }
}

public class UICallbackListBox : UICallbackBase 
{
    public delegate void fnOnItemClick(int index, UIObjectListBox.UIItemData item);
    public fnOnItemClick onItemClick;

    public delegate void fnOnItemTooltip(bool show, int index, UIObjectListBox.UIItemData item);
    public fnOnItemTooltip onItemTooltip;

    /// <summary>
    /// _uiObject must be a UIObjectListBox. The selection is set before onItemClick, so the index
    /// passed is the new selection.
    /// </summary>
    public virtual void OnItemClick(UIObjectListBox.UIItemData item)
    {
        UIObjectListBox uiObject = _uiObject as UIObjectListBox;
        uiObject.SetCurSelAsItemData(item);

        if (onItemClick != null)
        {
            onItemClick(uiObject.GetCurSel(), item);
        }
    }

    public virtual void OnItemTooltip(bool show, UIObjectListBox.UIItemData item)
    {
        if (onItemTooltip != null)
        {
            UIObjectListBox uiObject = _uiObject as UIObjectListBox;
            // The index comes from IndexOf rather than the current selection.
            onItemTooltip(show, uiObject.IndexOf(item), item);
        }
    }
}

public class UICallbackPopupMenu : UICallbackBase 
{
    public delegate void fnOnChange();
    public fnOnChange onChange;

    public virtual void OnChange()
    {
        if (onChange == null) { return; }

        UIObjectPopupMenu uiObject = _uiObject as UIObjectPopupMenu;
        // onChange is suppressed while the menu is empty or nothing is selected.
        if ((uiObject.Count <= 0) || (uiObject.GetCurSel() < 0)) { return; }

        onChange();
    }
}

public class UICallbackSlider : UICallbackBase 
{
    public delegate void fnOnSliderChange();
    public fnOnSliderChange onSliderChange;

    public virtual void OnSliderChange()
    {
        if (onSliderChange == null) { return; }
        onSliderChange();
    }
}

public class UICallbackToggle : UICallbackBase
{
    public delegate void fnOnCheck(bool isChecked);
    public fnOnCheck onCheck;

    /// <summary>
    /// Reports the initial checked state once, so listeners see the starting value without a click.
    /// </summary>
    protected override void OnStart() 
    {
        OnClick();
    }

    protected override void OnClick()
    {
        if (onCheck == null) { return; }

        // _uiObject must be a UIObjectToggle; onCheck receives its Checked value.
        UIObjectToggle uiObject = _uiObject as UIObjectToggle;
        onCheck(uiObject.Checked);
    }
}
