using UnityEngine;


/// <summary>
/// Raises the player by maxJumpHeight over the duration with gravity off.
/// </summary>
public class JumpState_JumpUp : JumpState
{
	Transform destTransform;
	
	float duration;
	
	float maxJumpHeight;
	
	float startY;
	
	float elapsedTime;
	
	public JumpState_JumpUp(Transform destTransform, float duration, float maxJumpHeight)
	{
		UpdateProperty(destTransform, duration, maxJumpHeight);
	}
	
	public override void StartState(JumpStateMachine instance)
	{
		base.StartState(instance);
		
		// The rise is driven by position, so gravity and any fall speed are switched off.
		Rigidbody rig = destTransform.GetComponent<Rigidbody>();
		if( rig != null )
		{
			rig.useGravity = false;
			rig.velocity = Vector3.zero;
		}
		
		startY = destTransform.localPosition.y;
		elapsedTime = 0f;
	}
	
	public override JumpState.STATE GetState ()
	{
		return JumpState.STATE.JUMP_UP;
	}	
	
	public override void OnUpdate()
	{
		elapsedTime += Time.deltaTime;
		
		Vector3 pos = destTransform.localPosition;
		destTransform.localPosition = new Vector3(pos.x, Mathf.Lerp(startY, startY + maxJumpHeight, elapsedTime / duration), pos.z);
		
		if( elapsedTime >= duration )
			SetEnd();
	}	
	
	public void UpdateProperty(Transform destTransform, float duration, float maxJumpHeight) 
	{
		this.destTransform = destTransform;
		this.duration = duration;
		this.maxJumpHeight = maxJumpHeight;
	}
}
