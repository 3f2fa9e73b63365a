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
        // Scenery stays put until the player has run chaseStartDistance, then follows the player
        // on x and z every time the distance changes.
        if (curDistance < chaseStartDistance)
            return;

        // The y value is multiplied by 0.001 on every update, so repeated calls drive it toward 0.
        transform.localPosition =  new Vector3(Player.staticTrans.localPosition.x, transform.localPosition.y * 0.001F, Player.staticTrans.localPosition.z);
    }

    void InitTransform()
    {
        transform.localPosition = originPos;
    }
}
