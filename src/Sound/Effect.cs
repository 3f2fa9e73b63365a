namespace Sound {
	/// <summary>
	/// Effect sounds; each name is a Sound table row and a sound prefab.
	/// </summary>
	public enum Effect {
		Button,
		Chest,
		Coin,
		Corki_Bullet,
		Corki_Laugh,
		Player_Hit,
		Player_Invinsible,
		Player_Jump,
		Player_Roll,
		Quadkill,
	}
}
