/*
 * Groups shared game enums, a gold-count constant and prefab name strings under one class.
 */
using UnityEngine;

public class Define
{
	/// <summary>
	/// As in DIRECTION and COLLIDER_TYPE, NONE is the first member, so a default-initialised value
	/// reads as NONE.
	/// </summary>
	public enum DRAG_TYPE
	{
		NONE,
		LEFT_RIGHT,
		RIGHT_LEFT,
		UP_DOWN,
		DOWN_UP
	}
	
	public enum GAME_MODE
	{
		/// <summary>
		/// Numbering starts at 1, so an uninitialised GAME_MODE (0) matches no named mode.
		/// </summary>
		CLASSIC = 1,	
		DIZZY_MAZE = 2,
		SPEED_RACER = 3, 
	}

	public enum DIRECTION
	{
		NONE,
		LEFT,
		RIGHT,
		FRONT,
		BACK
	}

	public enum COLLIDER_TYPE
	{
		NONE,
		BACKGROUND,
		JOY_LEFT,
		JOY_RIGHT,
		JOY_UP,
		JOY_DOWN,
		JOY_JUMP,
		JOY_SPECIAL_1
	}
	
	public const int CHEST_GOLD_COUNT = 30;

	/// <summary>
	/// Each constant's value equals its own identifier, so code can pass a symbol instead of typing
	/// the string.
	/// </summary>
	public class PrefabName
	{
		public const string Road_CornerLeft  			= "Road_CornerLeft";
		public const string Road_CornerRight 			= "Road_CornerRight";
		public const string Road_CornerLeftRight 		= "Road_CornerLeftRight";
		
		public const string Road_Front1  = "Road_Front1";
		public const string Road_Front2  = "Road_Front2";
		public const string Road_Front3  = "Road_Front3";
		
		/// <summary>
		/// Barricade names come in sets 1 to 3, each set holding the same four shapes.
		/// </summary>
		public const string Barricade_DownLeft1  			= "Barricade_DownLeft1";
		public const string Barricade_DownRight1 			= "Barricade_DownRight1";
		public const string Barricade_UpHorizontal1  			= "Barricade_UpHorizontal1";
		public const string Barricade_DownHorizontal1	 			= "Barricade_DownHorizontal1";
		
		public const string Barricade_DownLeft2  			= "Barricade_DownLeft2";
		public const string Barricade_DownRight2 			= "Barricade_DownRight2";
		public const string Barricade_UpHorizontal2  			= "Barricade_UpHorizontal2";
		public const string Barricade_DownHorizontal2	 			= "Barricade_DownHorizontal2";
		
		public const string Barricade_DownLeft3  			= "Barricade_DownLeft3";
		public const string Barricade_DownRight3 			= "Barricade_DownRight3";
		public const string Barricade_UpHorizontal3  			= "Barricade_UpHorizontal3";
		public const string Barricade_DownHorizontal3	 			= "Barricade_DownHorizontal3";
		
		public const string Coin_Gold				= "Coin_Gold";
		public const string Coin_Chest				= "Coin_Chest";
	}

}
