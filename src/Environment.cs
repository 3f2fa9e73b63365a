/*
 * Moves scenery along with the player. Once the reported distance reaches chaseStartDistance, each
 * distance event copies the player's local x and z onto this object.
 */
using System;
using UnityEngine;

public class Environment : MonoBehaviour
{
    public float chaseStartDistance = 30.0f;
    public Vector3 originPos;

    void Start()
    {
        Player.onChangedDistance += OnChangeDistance;
    }

    void OnDestroy()
    {
        Player.onChangedDistance -= OnChangeDistance;
    }

    void OnChangeDistance(float preDistance, float curDistance)
    {
        // Below the threshold, e.g. 29.9 with the default of 30, the object stays where it was
        // placed.
        if (curDistance < chaseStartDistance)
            return;

        // The y value is kept, so the scenery stays at its own height.
        transform.localPosition =  new Vector3(Player.staticTrans.localPosition.x, transform.localPosition.y, Player.staticTrans.localPosition.z);
    }

    void InitTransform()
    {
        // Returns the object to its serialized starting point.
        transform.localPosition = originPos;
    }
}
