/*
 * Label wrapper whose properties forward to a cached UILabel. The label is null until InitUI runs
 * and again after DeInitUI, so the properties must be used in between.
 */
using System;
using UnityEngine;



public class UIObjectLabel : UIObject
{
	protected UILabel _label;
	
	
#region Property
	public virtual UILabel Label
	{
		get{return _label;}
	}


	public UIFont BitmapFont
	{
		get{return _label.bitmapFont;}
		set{_label.bitmapFont = value;}
	}
	
	
	public Font TrueTypeFont
	{
		get{return _label.trueTypeFont;}
		set{_label.trueTypeFont = value;}
	}


	public virtual string Text
	{
		get{return _label.text;}
		set{_label.text = value;}
	}
	

	public Color Color
	{
		get{return _label.color;}
		set{_label.color = value;}
	}

	
	public UILabel.Effect EffectStyle
	{
		get{return _label.effectStyle;}
		set{_label.effectStyle = value;}
	}	


	public Color EffectColor
	{
		get{return _label.effectColor;}
		set{_label.effectColor = value;}
	}
	

	public Vector2 EffectDistance
	{
		get{return _label.effectDistance;}
		set{_label.effectDistance = value;}
	}
	

	public NGUIText.Alignment Alignment
	{
		get{return _label.alignment;}
		set{_label.alignment = value;}
	}
#endregion




#region Constructor & Destructor
	protected UIObjectLabel(string name, GameObject gameObject) : base(name, gameObject)
	{
   	}
   	
   	
	/// <summary>
	/// Unlike the three-argument UIObject constructor, this adds no callback component.
	/// </summary>
	public UIObjectLabel(string name, GameObject gameObject, UIBase parent) : base(name, gameObject)
	{	
		_parent = parent;	
   	}
#endregion




#region Proteced & Public Func
	/// <summary>
	/// Subclasses such as the button base and the input override this without calling it and pick
	/// their label their own way.
	/// </summary>
	public override void InitUI()
	{
		base.InitUI();
		
		_label = Object.GetComponent<UILabel>();
		_boxCollider = Object.GetComponent<BoxCollider>();
	}
	
	
	/// <summary>
	/// Clears the label before UIObject disposes the children and drops the callback and parent.
	/// </summary>
	protected override void DeInitUI()
	{
		_label = null;
		
		base.DeInitUI();
	}	
#endregion
}
