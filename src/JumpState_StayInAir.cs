using UnityEngine;


/// <summary>
/// Keeps the player at the top of the jump for the duration.
/// </summary>
public class JumpState_StayInAir : JumpState
{
	float duration;
	
	float elapsedTime;
	
	public JumpState_StayInAir(float duration)
	{
		UpdateProperty(duration);
	}
	
	public override void StartState(JumpStateMachine instance)
	{
		base.StartState(instance);
		
		elapsedTime = 0f;
	}
	
	public override JumpState.STATE GetState ()
	{
		return JumpState.STATE.STAY_IN_AIR;
	}	
	
	public override void OnUpdate()
	{
		elapsedTime += Time.deltaTime;
		
		if( elapsedTime >= duration )
			SetEnd();
	}	
	
	public void UpdateProperty(float duration) 
	{
		this.duration = duration;
	}
}
