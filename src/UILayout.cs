/*
 * Builds a name-keyed table of UI wrapper objects from a MonoBehaviour's direct children when it
 * wakes, and disposes them when it is destroyed. Awake creates the table and calls CreateWidgets.
 * CreateWidgets takes the part of each child's name before the first underscore and resolves it to
 * a wrapper type, first through a static prefix table and otherwise by reflection. It then
 * constructs, links and initializes the wrapper, and GetWidget later looks it up by the child's
 * full name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



public abstract class UILayout : MonoBehaviourBase
{
	public UIPackage _Parent {get;set;}
	
	/// <summary>
	/// Shared by all layouts and filled once, on the first CreateWidgets call; the Count check
	/// stops later layouts from adding the same keys again.
	/// </summary>
	private static Dictionary<string, Type> _widgetTypes = new Dictionary<string, Type>();
	protected Dictionary<string, UIObject> _widgets;




#region Public Func
	/// <summary>
	/// Returns null both for an unknown name, after logging and pausing the editor, and for a name
	/// whose widget is not a T.
	/// </summary>
	public T GetWidget<T>(string widgetName) where T : UIObject
	{
		if(_widgets.ContainsKey(widgetName) == false)
		{
			Debug.LogError(widgetName + " is invalid");
			Debug.Break();
			return null;
		}
		
		UIObject widget = _widgets[widgetName];
		
		return widget as T;
	}
#endregion
	


#region Protected Func
	protected override void Awake()
	{
		_widgets = new Dictionary<string, UIObject>();
		
		CreateWidgets();
	}
	
	protected override void OnDestroy()
	{
		foreach(UIObject obj in _widgets.Values)
		{
			obj.Dispose();
		}
		
		_widgets.Clear();
		_widgets = null;
	}
	
	
	protected virtual string GetNameSpace()
	{
		return "UI.";
	}
#endregion

#region Private Func
	private static void SetWidgetTypes()
	{
		if(_widgetTypes.Count != 0)
		{
			return ;	
		}
				
		_widgetTypes.Add("Label", typeof(UIObjectLabel));
		_widgetTypes.Add("Button", typeof(UIObjectButton));
		_widgetTypes.Add("ButtonAni", typeof(UIObjectButtonAnimation));
		_widgetTypes.Add("ImageButton", typeof(UIObjectImageButton));
		_widgetTypes.Add("ImageButtonAni", typeof(UIObjectImageButtonAnimation));
		_widgetTypes.Add("Sprite", typeof(UIObjectSprite));
		_widgetTypes.Add("Toggle", typeof(UIObjectToggle));
		_widgetTypes.Add("Texture", typeof(UIObjectTexture));
		_widgetTypes.Add("ImageLabelButton", typeof(UIObjectImageLabelButton));
	}


	private void CreateWidgets()
	{
		SetWidgetTypes();		
			
		int childCount = transform.childCount;
			
		// Only direct children are scanned. A child named "Button_Ok" becomes a UIObjectButton,
		// while "Input_Name" is not in the table and resolves to the type named UIObjectInput;
		// names without an underscore, or with an unresolved prefix, are skipped.
		for (int i = 0; i < childCount; ++i)
		{
			Transform wt = this.transform.GetChild(i);
			
			Type widgetType = null;
			
			if(IsWidgetHasType(wt.name) == true)
			{
				widgetType = GetWidgetType(wt.name);
			}
			
			if(widgetType == null)
			{
				continue;	
			}
			
			UIObject widget = CreateWidget(wt.name, wt.gameObject, widgetType);
			
			if(widget == null)
			{
				Debug.LogError("null == widget");
				Debug.Break();
				return;
			}
			
			// Two children with the same name make Add throw.
			_widgets.Add(wt.name, widget);
		}		
	}


	private UIObject CreateWidget(string name, GameObject widgetObject, Type type)
	{
		if(type == null)
		{
			return null;	
		}
		
		// Selects the constructor taking name, GameObject and parent, passing a null parent, which
		// is why Layout is assigned explicitly below.
		object[] param = new object[]{name, widgetObject, null};
		
		UIObject obj = (UIObject)Activator.CreateInstance(type, param);
		
		obj.Layout = this;
		obj.InitUI();
		
		return obj;
	}
	
	private Type GetWidgetType(string widgetName)
	{
		string[] names = widgetName.Split('_');
		
		if(names.Length <= 1)
		{							
			Debug.LogError(widgetName + " needs under bar( _ )");
			Debug.Break();
			return null;
		}

		// The prefix table is consulted first; other prefixes map to "UIObject" + prefix, and a
		// name starting with '_' gives an empty prefix and maps to plain UIObject.
		string name = "UIObject" + names[0];
		Type type;
		if(_widgetTypes.TryGetValue(names[0], out type) == false)
		{
			type = Type.GetType(name);
		}
			
		return type;
	}
	
	private bool IsWidgetHasType(string widgetName)
	{
		string[] names = widgetName.Split('_');
		bool ret = false;
		
		if(names.Length <= 1)
		{
			ret = false;
		}
		else
		{
			ret = true;
		}
				
		return ret;
	}
#endregion
}
