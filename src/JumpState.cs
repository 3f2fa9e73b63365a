/*
 * Base for jump states: StartState hooks the state's OnUpdate into the machine and clears isEnd,
 * and EndState unhooks it and sets isEnd. Subclasses override GetState, OnUpdate and
 * CheckAvailable, which by default returns false.
 */
using UnityEngine;

public class JumpState
{
	public enum STATE
	{
		NONE,
		CHECK_INPUT,
		JUMP_UP,
		STAY_IN_AIR,
		FALL_DOWN
	}
	
	public bool isEnd;
	
	protected void SetEnd()		{ isEnd = true; }
	
	public virtual void StartState(JumpStateMachine instance)
	{
		instance.onUpdate	 = OnUpdate;
		isEnd = false;
	}
	
	public virtual void EndState(JumpStateMachine instance)
	{
		instance.onUpdate = null;
		isEnd = true;
	}
	
	public virtual STATE GetState()
	{
		return STATE.NONE;
	}
	
	public virtual void OnUpdate()
	{
	}
	
	public virtual bool CheckAvailable(STATE curState)
	{
		return false;
	}
}
