/*
 * Button base whose animation and label sit on an "Animation" child rather than on the button
 * object, looked up by path below this object's full name.
 */
using UnityEngine;



public class UIObjectButtonAnimationBase : UIObjectButtonBase
{
	protected Animation _animation;
	
	
#region Property
	public Animation Animation
	{
		get{return _animation;}
	}
#endregion




#region Constructor & Destructor
	public UIObjectButtonAnimationBase(string name, GameObject gameObject, UIBase parent) : base(name, gameObject, parent)
	{
   	}
#endregion




#region Proteced & Public Func
	/// <summary>
	/// Replaces the parent setup instead of extending it, so the label comes only from
	/// "Animation/Label"; any missing child leaves its field null.
	/// </summary>
	public override void InitUI()
	{
  		_playsound = Object.GetComponent<UIPlaySound>();

		string[] childs = new string[]{"Animation","Animation/Label"};
		
		GameObject aniObj = FindGameObject_LoaclName(childs[0]);
		if(aniObj != null)
		{
			_animation = aniObj.animation;
		}
		
		GameObject labelObj = FindGameObject_LoaclName(childs[1]);
		if(null != labelObj)
		{
			_label = labelObj.GetComponent<UILabel>();
		}		
		
		_boxCollider = Object.GetComponent<BoxCollider>();		
	}
	
	
	protected override void DeInitUI()
	{	
		_animation = null;
		
		base.DeInitUI();
	}	
#endregion
}
