using UnityEngine;

/// <summary>
/// Atlases by name: the art is not here, so each is a blank placeholder of that name.
/// </summary>
public class Atlas {
	public static UIAtlas GetAtlas(string name) {
		UIAtlas atlas = new UIAtlas();
		atlas.name = name;
		return atlas;
	}
}
