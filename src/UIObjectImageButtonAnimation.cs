/*
 * Animated button wrapper that caches the UIImageButton on the object itself, after the base setup
 * finds the "Animation" child and its label.
 */
using UnityEngine;



public class UIObjectImageButtonAnimation : UIObjectButtonAnimationBase
{
	protected UIImageButton _button;
	
	
#region Property
	public UIImageButton Button
	{
		get{return _button;}
	}
#endregion




#region Constructor & Destructor
	public UIObjectImageButtonAnimation(string name, GameObject gameObject, UIBase parent) : base(name, gameObject, parent)
	{
   	}
#endregion




#region Proteced & Public Func
	public override void InitUI()
	{
  		base.InitUI();
		
		_button = Object.GetComponent<UIImageButton>();
	}
	
	
	protected override void DeInitUI()
	{		
		_button = null;
		
		base.DeInitUI();
	}	
#endregion
}
