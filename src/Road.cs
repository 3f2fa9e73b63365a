/*
 * Describes one road segment: its type, order number, lane coin spawn points, fences and optional
 * corner, plus a link point where the next segment attaches. Segments scroll themselves against
 * the player's look and right directions as distance and side position change. Each active segment
 * listens to the static UsedRoadChecker exit event and asks MapManager to queue it for removal
 * once the player has left a later segment. ResetState returns a segment to its unassigned,
 * unentered state for reuse.
 */
using UnityEngine;

public class Road : RootGameObject {

    public enum ROAD_TYPE
    {
        NONE,
        FRONT,
        CORNER_LEFT,
        CORNET_RIGHT
    }

    public enum COIN_POS
    {
        NONE = -1,
        BOTTOM_LEFT,
        BOTTOM_MIDDLE,
        BOTTOM_RIGHT,
        END
    }

    private Vector3 prePos = Vector3.zero;

    /// <summary>
    /// The value -1 means no order is assigned yet; ResetState restores it, and the exit handler
    /// compares it against other segments' values.
    /// </summary>
    public long roadSequence = -1;
    public Transform transNextRoadRelative;

    [SerializeField]
    private ROAD_TYPE roadType = ROAD_TYPE.NONE;

    public Transform[] coinPositionLeft;
    public Transform[] coinPositionMiddle;
    public Transform[] coinPositionRight;

    public Collider[] colLeftFence;
    public Collider[] colRightFence;
    public bool isEntered = false;
    public Transform transBarricade;
    public int stageNum;

    public RoadCorner roadCorner;

    public void ResetState()
    {
        roadSequence = -1;
        isEntered = false;

        if (roadCorner != null)
        {
            roadCorner.ResetState();
        }
    }

    void Start()
    {
        UsedRoadChecker.onUsedRoadCheckerExit += OnUsedRoadCheckerExit;
    }

    void OnDestroy()
    {
        // Unsubscribing here stops the static event from calling back into a destroyed segment.
        UsedRoadChecker.onUsedRoadCheckerExit -= OnUsedRoadCheckerExit;
    }

    void OnUsedRoadCheckerExit(Collider colRoad, UsedRoadChecker.PARENT_TYPE parentType)
    {
        // Every Road instance receives the event, so inactive segments opt out here.
        if (!gameObject.activeSelf)
            return;

        Road road = colRoad.GetComponent<Road>();

        if(road != null)
        {
            // For example, if the player leaves segment 4, each active segment numbered below 4
            // queues itself, while segments 4 and later remain.
            if (parentType == UsedRoadChecker.PARENT_TYPE.PLAYER && roadSequence < road.roadSequence)
            {
                MapManager.instance.AddRemoveWaitList(roadSequence);
            }
        }
    }

    public void OnChangedDistance(float preDistance, float curDistance)
    {
        Move(curDistance - preDistance);
    }

    private void Move(float moveAmount)
    {
        // The negated look direction makes segments slide back toward the player; a distance
        // change from 10 to 12 shifts the segment 2 units along it.
        Vector3 nowLookDir = -Player.lookDir.normalized;
        Vector3 move = nowLookDir * moveAmount;
        gameObject.transform.localPosition = gameObject.transform.localPosition + move;
    }

    void OnChangedSidePos(float prePos, float curPos)
    {
        MoveSide(curPos - prePos);
    }

    private void MoveSide(float moveAmount)
    {
        Vector3 nowRightDir = -Player.rightDir.normalized;
        Vector3 move = nowRightDir * moveAmount;
        gameObject.transform.localPosition = gameObject.transform.localPosition + move;
        this.prePos = gameObject.transform.localPosition;
    }

    public Vector3 GetNextRoadRelativePosition()
    {
        return transNextRoadRelative.position;
    }

    public ROAD_TYPE GetRoadType()
    {
        return roadType;
    }

    /// <summary>
    /// NONE, END and any other value fall through the switch and return null.
    /// </summary>
    public Transform[] GetGoldSpawnPosition(COIN_POS coinPos)
    {
        Transform[] trans = null;
        switch (coinPos)
        {
            case COIN_POS.BOTTOM_LEFT:
                trans = coinPositionLeft;
                break;
            case COIN_POS.BOTTOM_MIDDLE:
                trans = coinPositionMiddle;
                break;
            case COIN_POS.BOTTOM_RIGHT:
                trans = coinPositionRight;
                break;
        }

        return trans;
    }

    public void SetSequence(long sequence)
    {
        roadSequence = sequence;
    }

    public long GetSequence()
    {
        return roadSequence;
    }
}
