/*
 * Links a left or right fence collider to its owning Road.
 */
using UnityEngine;

public class RoadFence : MonoBehaviour {

    public enum FENCE_TYPE
    {
        NONE,
        LEFT,
        RIGHT
    }

    public Road rootRoad;

    public FENCE_TYPE fenceType = FENCE_TYPE.NONE;
}
