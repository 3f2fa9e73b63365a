// Stand-in for NGUI's controls (buttons, progress bar, slider, scroll bar, toggle, popup list, input): values kept, nothing drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs onClick when its object gets the OnClick message (a touch).
/// </summary>
public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
}

/// <summary>
/// A value from 0 to 1; onChange runs when it changes.
/// </summary>
public class UIProgressBar : MonoBehaviour
{
	public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

	public FillDirection fillDirection;
	public int numberOfSteps;
	public Transform thumb;
	public UIWidget foregroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
}

public class UIToggle : MonoBehaviour
{
	public int group;
	public bool value;
}

/// <summary>
/// A list of items and the chosen one; onChange runs when the value changes.
/// </summary>
public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public Color textColor;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public string value = "";
	public bool isSelected;
	public GameObject selectOnTab;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
}
