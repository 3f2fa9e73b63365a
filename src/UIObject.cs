/*
 * Wraps a GameObject as a UI element that holds a callback component, a parent link, a cached box
 * collider and named child wrappers. AddChild finds children by hierarchy path below this object's
 * full name, builds them through reflection and initializes them. Disposal tears the children down
 * recursively through DeInitUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class UIObject : UIBase
{
	protected UICallbackBase _callback;
	protected UIBase _parent;
	protected UILayout _layout;	
	protected BoxCollider _boxCollider;

	protected Dictionary<string, UIObject> _childs = new Dictionary<string, UIObject>();
	protected string _fullName = string.Empty;

        

#region Property
	public UICallbackBase Callback
	{
		get{return _callback;}
	}


	public T GetCallback<T>() where T : UICallbackBase
	{
		return _callback as T;
	}

    
	public string FullName
	{
		get{return _fullName;}
	}
    
    
	public UIObject Parent
	{
		get
		{
			return _parent as UIObject;
		}
	}
    
    
	/// <summary>
	/// When unset, asks the parent wrapper and caches its answer, so the lookup climbs the parent
	/// chain once; it stays null if no ancestor has a layout.
	/// </summary>
	public UILayout Layout
	{
		get
		{
			if(_layout != null)
			{
				return _layout;	
			}
            
			UIObject obj = _parent as UIObject;
			
			if(obj != null)
			{
				_layout = obj.Layout;
			}
            
			return _layout;
		}
        
		set
		{
			_layout = value;
		}
	}
	

	public BoxCollider Collider
	{
		get{return _boxCollider;}
	}
	

	public UIObject this[string childName]
	{
		get
		{
			if(_childs.ContainsKey(childName) == false)
			{
				return null;	
			}
			
			return _childs[childName];
		}
	}
#endregion




#region Constructor & Destructor
	protected UIObject(GameObject gameObject) : base(string.Empty, gameObject)
	{
   	}


	protected UIObject(string name, GameObject gameObject) : base(name, gameObject)
	{
		_fullName = GetHierarchy(gameObject);
   	}
	
	
	public UIObject(string name, GameObject gameObject, UIBase parent) : base(name, gameObject)
	{		
		_fullName = GetHierarchy(gameObject);
		// Adds a new callback component to the GameObject on each construction and points it back
		// at this wrapper.
		_callback = gameObject.AddComponent<UICallbackBase>();
		_callback.UIObject = this;
		_parent = parent;
		_boxCollider = gameObject.GetComponent<BoxCollider>();
   	}
	
	
	public UIObject(string name, GameObject gameObject, string classname, UIBase parent) : base(name, gameObject)
	{		
		_fullName = GetHierarchy(gameObject);
		// The component type is chosen by name at run time and cast to UICallbackBase.
		_callback = gameObject.AddComponent(classname) as UICallbackBase;
		_callback.UIObject = this;
		_parent = parent;
		_boxCollider = gameObject.GetComponent<BoxCollider>();
	}
	
	
	protected override void OnDispose()
	{
		DeInitUI();
		
		base.OnDispose();
    }
#endregion




#region Proteced & Public Func
	public virtual void InitUI()
	{
		
	}
	
	
	protected virtual void DeInitUI()
	{		
		foreach(UIObject obj in _childs.Values)
		{
			obj.Dispose();
		}
		
		_childs.Clear();
				
		_callback = null;
		_parent = null;
	}
	

	public virtual GameObject FindGameObject_LoaclName(string localName)
	{
		// Resolves localName as a path under this object's full name; GameObject.Find returns only
		// active objects.
		return GameObject.Find(_fullName + "/" + localName);
	}
    
	public GameObject FindGameObject_FullName(string fullName)
	{
		return GameObject.Find(fullName);
	}

	
	public bool AddChild(Dictionary<string, Type> childs)
	{
		if(childs.Count == 0)
		{
			return false;
		}
		
		int cnt = 0;
    	
		foreach(KeyValuePair<string, Type> it in childs)
		{
			if(_childs.ContainsKey(it.Key) == true)
			{
				continue;
			}
            
			GameObject go = this.FindGameObject_LoaclName(it.Key);
			
			if(go == null)
			{
				continue;
			}
			
			// Child types need a constructor taking (string, GameObject, UIBase); this wrapper
			// becomes their parent.
			UIObject child = (UIObject)Activator.CreateInstance(it.Value, new object[]{it.Key, go, this});
			child.InitUI();
		
			_childs.Add(it.Key, child);

			++cnt;
    	}
		   	
		// True only when every entry produced a new child: three entries with one already present
		// give cnt 2 and false, as does an empty dictionary.
		return childs.Count == cnt ? true : false;
    }
#endregion
}
