using UnityEngine;

/// <summary>
/// Common base of the game's world objects (roads, barricades, checkers, chasers).
/// </summary>
public class RootGameObject : MonoBehaviour
{
}
