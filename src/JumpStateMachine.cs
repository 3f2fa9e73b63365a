/*
 * Drives a looping jump cycle for the object in destTransform. Start registers one instance of
 * each of four states and begins in CHECK_INPUT. Each frame, Update rescales jump timing and
 * global gravity by the player's speed, runs onUpdate, and moves to the next state once the
 * current one reports isEnd. It then pushes the rescaled values into every state. States change
 * only through SetState, which ends the old state before starting the new one.
 */
using UnityEngine;
using System.Collections.Generic;


public class JumpStateMachine : MonoBehaviour
{
	/// <summary>
	/// Set in Start, so it is null until this component's Start has run.
	/// </summary>
	public static JumpStateMachine instance;
	public delegate void EventUpdate();

	
	
	/// <summary>
	/// Holds one state object per id for the component's lifetime; UpdateProperty casts each entry
	/// back to the concrete class registered in Start.
	/// </summary>
	Dictionary<JumpState.STATE,JumpState>		 dicState				= new Dictionary<JumpState.STATE,JumpState>();
	/// <summary>
	/// Maps each state to its successor, forming the fixed cycle CHECK_INPUT, JUMP_UP, STAY_IN_AIR,
	/// FALL_DOWN and back to CHECK_INPUT.
	/// </summary>
	Dictionary<JumpState.STATE,JumpState.STATE>	 dicStateFlow			= new Dictionary<JumpState.STATE,JumpState.STATE>();		
	
	JumpState				 curState;
	JumpState				 preState;
	
	
	public Vector3 		   gravity_Default  = new Vector3(0,-9.81f,0);
	
	
	public Transform 		 destTransform;
	public float			 maxJumpHeight;
	public float			 jumpUpDuration_Default;
	public float			 jumpUpDuration_Mod;
	public float			 stayInAirDuration_Default;
	public float			 stayInAirDuration_Mod;
	public Vector3 		   gravity_Mod;
	
	
	public EventUpdate			   onUpdate;
	
	
	void Start( )
	{
		instance = this;
		
		dicState.Add(JumpState.STATE.CHECK_INPUT, 	new JumpState_CheckInput());                             
		dicState.Add(JumpState.STATE.JUMP_UP, 		new JumpState_JumpUp(destTransform,jumpUpDuration_Default,maxJumpHeight));           			
		dicState.Add(JumpState.STATE.STAY_IN_AIR, 	new JumpState_StayInAir(stayInAirDuration_Default));             
		dicState.Add(JumpState.STATE.FALL_DOWN, 	new JumpState_FallDown2(destTransform));         			

		// The flow table is built after this call; that order works because dicStateFlow is only
		// read in CheckFlow during Update.
		SetState(JumpState.STATE.CHECK_INPUT);


		CreateStateFlow();
	}

	void CreateStateFlow()
	{
		dicStateFlow.Add( JumpState.STATE.CHECK_INPUT, JumpState.STATE.JUMP_UP );		
		dicStateFlow.Add( JumpState.STATE.JUMP_UP, 	   JumpState.STATE.STAY_IN_AIR );				
		dicStateFlow.Add( JumpState.STATE.STAY_IN_AIR, JumpState.STATE.FALL_DOWN );				
		dicStateFlow.Add( JumpState.STATE.FALL_DOWN,   JumpState.STATE.CHECK_INPUT );		
	}
			
	void OnDestroy()
	{
		// The current state's EndState takes its handlers off the static events.
		if ( curState != null )
			curState.EndState(this);
		dicState.Clear();
	}	
	
	void Update()
	{
		ReCalculateProperty();
		
		if( onUpdate != null )
			onUpdate();

		CheckFlow();
		
		UpdateProperty();
	}
	
	
	void ReCalculateProperty()
	{
		// Example: runSpeed 12 and minRunSpeed 6 give a ratio of 2, which halves a 0.5 s jump-up
		// to 0.25 s and doubles gravity y from -9.81 to -19.62, so the arc keeps pace with faster
		// running.
		float ratioSpeed = Player.instance.runSpeed / Player.instance.minRunSpeed;
		jumpUpDuration_Mod  = jumpUpDuration_Default  / ratioSpeed;
		stayInAirDuration_Mod = stayInAirDuration_Default / ratioSpeed;
		
		gravity_Mod = new Vector3(gravity_Default.x,gravity_Default.y * ratioSpeed,gravity_Default.z);
		// Physics.gravity is global, so this affects every rigidbody in the scene.
		Physics.gravity = gravity_Mod;
		
	}
	
	void CheckFlow()
	{
		if(curState == null)
			return;
		
		if(curState.isEnd)
		{
			JumpState.STATE nextFlow = dicStateFlow[curState.GetState()];
			SetState(nextFlow);
		}
			
	}
	
	
	void UpdateProperty()
	{
		JumpState_CheckInput checkInputState 	= (JumpState_CheckInput)(dicState[JumpState.STATE.CHECK_INPUT]);
		checkInputState.UpdateProperty();
		
		
		JumpState_JumpUp jumpUpState 			= (JumpState_JumpUp)(dicState[JumpState.STATE.JUMP_UP]);
		// Runs every frame for every state, not only the current one, so the jump-up duration
		// passed at construction is replaced by the speed-scaled value from the first frame on.
		jumpUpState.UpdateProperty(destTransform, jumpUpDuration_Mod , maxJumpHeight);

		
		JumpState_StayInAir stayState			= (JumpState_StayInAir)(dicState[JumpState.STATE.STAY_IN_AIR]);
		stayState.UpdateProperty(stayInAirDuration_Mod);
		
		
		JumpState_FallDown2 fallDownState		= (JumpState_FallDown2)(dicState[JumpState.STATE.FALL_DOWN]);
		fallDownState.UpdateProperty( destTransform);
	}
	
	public void SetState(JumpState.STATE stateID) 
	{		
		if( !dicState.ContainsKey(stateID) )
			return;
		
		JumpState nextState = dicState[stateID];
		if( nextState == null )
			return ;

		preState = curState;
		curState = nextState;
	
		// The previous state is ended before the new one starts; setting the same id again ends
		// and then restarts that state.
		if( preState != null )
			preState.EndState(this);
		
		curState.StartState(this);
		
		if(preState == null && curState != null )
		{
			DebugEx.Log( string.Format(" First State Changed : {0} ", curState.GetState()), false );
		}
		if( preState != null && curState != null )
		{
			DebugEx.Log( string.Format(" State Changed : {0} -> {1} ",preState.GetState(),curState.GetState() ), false );
		}
	
	}	
	
}
