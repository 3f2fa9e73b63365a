namespace Scene
{
	/// <summary>
	/// The scenes of the game; each value's name is the scene's name.
	/// </summary>
	public enum Type
	{
		Logo,
		Main,
		Ingame
	}
}
