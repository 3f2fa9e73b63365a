/*
 * Object parented under the player's transform that stores a sideways offset when the side
 * position changes and applies it when the distance changes.
 */
using UnityEngine;

public class Chaser : RootGameObject
{
    public Chaser() { }

    private Vector3 originPos;
    private Transform transOrigin;
    private Vector3 vecMove;											//-- 움직일 좌표.

    // Use this for initialization
    void Start()
    {
		transform.parent = Player.staticTrans;
	}

    void OnDestroy()
    {
    }

    private void OnChangedDistance(float preDistance, float curDistance)
    {
        transform.localPosition = new Vector3(vecMove.x, transform.localPosition.y, vecMove.z);
    }

    private void OnChangedSidePos(float prePos, float curPos)
    {
        MoveSide(curPos - prePos);
    }

    private void MoveSide(float moveAmount)
    {
		// The offset points along the player's left and is scaled by the change: pre 1 and cur 3
		// give two units left, replacing any earlier offset.
		Vector3		npcDir = -Player.rightDir.normalized;		//-- 이동 방향.
		Vector3		vecSide = npcDir * moveAmount;				//-- Side에 따른 이동량.

		vecMove = vecSide;
    }
}
