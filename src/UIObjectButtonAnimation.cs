/*
 * Animated button wrapper: the base setup finds the "Animation" child and its label, then InitUI
 * caches the UIButton on the object itself.
 */
using UnityEngine;



public class UIObjectButtonAnimation : UIObjectButtonAnimationBase
{
	protected UIButton _button;
	
	
#region Property
	public UIButton Button
	{
		get{return _button;}
	}
#endregion




#region Constructor & Destructor
	public UIObjectButtonAnimation(string name, GameObject gameObject, UIBase parent) : base(name, gameObject, parent)
	{
   	}
#endregion




#region Proteced & Public Func
	public override void InitUI()
	{
  		base.InitUI();
		
		_button = Object.GetComponent<UIButton>();
	}
	
	
	protected override void DeInitUI()
	{		
		_button = null;
		
		base.DeInitUI();
	}	
#endregion
}
