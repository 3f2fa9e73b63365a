/*
 * Image button holding several labels and sprites, reached by GameObject name. InitUI collects
 * every UILabel and UISprite on the object and below it. FindLabel, FindSprite and SetText search
 * those arrays, so they work only after InitUI and miss objects added later.
 */
using System;
using UnityEngine;



public class UIObjectImageLabelButton : UIObjectButtonBase
{
	protected UIImageButton _button;	
	protected UILabel[] _labels;
	protected UISprite[] _sprites;
    
    
#region Constructor & Destructor
	public UIObjectImageLabelButton(string name, GameObject gameObject, UIBase parent) : base(name, gameObject, parent)
	{
   	}
#endregion




#region Proteced & Public Func
	public override void InitUI()
	{
  		base.InitUI();
		
		_button = Object.GetComponent<UIImageButton>();
		_labels = Object.GetComponentsInChildren<UILabel>();
		_sprites = Object.GetComponentsInChildren<UISprite>();
	}
	
	
	protected override void DeInitUI()
	{
		_button = null;
		_labels = null;
		_sprites = null;
		
		base.DeInitUI();
	}	
	
	
		
	public void SetText(string name, string text)
	{
		// An unknown name leaves every label unchanged.
		UILabel lb = FindLabel(name);
		
		if(null == lb)
		{
			return ;
		}
		
		lb.text = text;
	}

	
	public UISprite FindSprite(string name)
	{			
		// Linear scan; when names repeat, the first matching object wins.
		foreach(UISprite sprite in _sprites)
		{
			if(name == sprite.name)
			{
				return sprite;
			}
		}
		return null;
	}

	

	public UILabel FindLabel(string name)
	{			
		foreach(UILabel label in _labels)
		{
			if(name == label.name)
			{
				return label;
			}
		}
		return null;
	}
#endregion
}
