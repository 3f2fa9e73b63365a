/*
 * Lets destTransform fall under gravity and finishes the fall when the player's hit collider
 * bounds overlap those of the last entered road. It then raises Player.onEndJump, if a handler is
 * attached, and calls SetEnd so the machine moves on.
 */
using UnityEngine;


/// <summary>
/// Falls with gravity until the player's collider touches the last entered road.
/// </summary>
public class JumpState_FallDown2 : JumpState
{
	Transform destTransform;
	
	Rigidbody rig;

	float preY;

	public JumpState_FallDown2(Transform destTransform)
	{
		this.destTransform = destTransform;
	}
	
	public override void StartState(JumpStateMachine instance)
	{
		base.StartState(instance);
		
		// Adds a Rigidbody when none is found, so the fall works on objects set up without one.
		rig = destTransform.GetComponent<Rigidbody>();
		if( rig == null )
			rig = destTransform.gameObject.AddComponent<Rigidbody>();
		
		if( rig != null )
			rig.useGravity = true;

		preY = rig.transform.localPosition.y;
	}
	
	public override void EndState(JumpStateMachine instance)
	{
		base.EndState(instance);
	}
	
	public override JumpState.STATE GetState ()
	{
		return JumpState.STATE.FALL_DOWN;
	}	
	
	public override void OnUpdate()
	{
		DoFallDown();
	}	
	
	public override bool CheckAvailable( JumpState.STATE curState )
	{
		return false;
	}
	
	
	public void UpdateProperty(Transform destTransform) 
	{
		this.destTransform = destTransform;
	}	
	
	
	void DoFallDown()
	{
		preY = rig.transform.localPosition.y;

		
		Collider col= Player.scriptLastEnterRoad.collider;
		
		// Axis-aligned bounds are compared, so a landing is detected on box overlap rather than
		// exact shape contact.
		if( Player.instance.hitCollider.bounds.Intersects( col.bounds) )	
		{
			if( Player.onEndJump != null )
				Player.onEndJump();
					
			SetEnd();
			return;
		}	
		
	}
	
}
