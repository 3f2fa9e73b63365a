namespace Sound {
	/// <summary>
	/// Music and voice sounds; each name is a Sound table row and a sound prefab.
	/// </summary>
	public enum Name {
		LobbyBG,
		IngameBG,
		VayneTalk_Eng,
		VayneTalk_Kor,
	}
}
