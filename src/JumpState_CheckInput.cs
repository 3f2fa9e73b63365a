using UnityEngine;

/// <summary>
/// 입력 체크 : 기본값
/// </summary>

public class JumpState_CheckInput : JumpState
{
	/// <summary>
	/// StartState subscribes and EndState unsubscribes, so only a jump while this state is current
	/// ends it, and re-entry never adds the handler twice.
	/// </summary>
	public override void StartState(JumpStateMachine instance)
	{
		base.StartState(instance);

		// Subscribe to the player's jump start event
		Player.onStartJump += OnPlayerStartJump;
	}
	
	public override void EndState(JumpStateMachine instance)
	{
		base.EndState(instance);
		
		// Unsubscribe from the player's jump start event
		Player.onStartJump -= OnPlayerStartJump;
	}
	
	public override JumpState.STATE GetState ()
	{
		return JumpState.STATE.CHECK_INPUT;
	}	
	
	public override void OnUpdate()
	{
		// nothing
	}	
	
	public override bool CheckAvailable( JumpState.STATE curState )
	{
		return false;
	}


	
	public void UpdateProperty() 
	{

	}
		

	
	// event
	void OnPlayerStartJump()
	{
		SetEnd();
	}

}
