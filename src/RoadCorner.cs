/*
 * Tags a corner as left or right and tracks whether player and enemy entered it; ResetState clears
 * both flags.
 */
using UnityEngine;

public class RoadCorner : MonoBehaviour {

    public enum CORNER_TYPE
    {
        NONE,
        LEFT,
        RIGHT,
    }

    public CORNER_TYPE cornerType = CORNER_TYPE.NONE;
    public bool isPlayerEntered = false;
    public bool isEnemyEntered = false;

    public void ResetState()
    {
        isPlayerEntered = false;
        isEnemyEntered = false;
    }
}
