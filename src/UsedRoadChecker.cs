/*
 * Reports the road pieces that a player- or enemy-owned checker enters and leaves, tagging each
 * event with the configured owner type. Non-trigger colliders are ignored in both directions. Exit
 * fires for any trigger collider. Entry fires the road event only for colliders with a Road
 * component, and the corner event only for those with a RoadCorner; a collider with both raises
 * both.
 */
using UnityEngine;

public class UsedRoadChecker : RootGameObject {
    // 사용한 도로 체커
    public enum PARENT_TYPE {
        NONE,
        PLAYER,
        ENEMY
    }
    /// <summary>
    /// Set per instance and passed unchanged with every event, so listeners can tell whose checker
    /// fired.
    /// </summary>
    public PARENT_TYPE parentType;

    public delegate void EventUsedRoadCheckerExit( Collider other, PARENT_TYPE parentType );
    public static EventUsedRoadCheckerExit onUsedRoadCheckerExit;

    public delegate void EventUsedRoadCheckerEnter( Collider other, PARENT_TYPE parentType );
    public static EventUsedRoadCheckerEnter onUsedRoadCheckerEnter;

    public delegate void EventCornerEnter( Collider other, RoadCorner.CORNER_TYPE cornerType, PARENT_TYPE parentType );
    public static EventCornerEnter onCornerEnter;


    private void OnTriggerExit( Collider other ) {
        if ( other.isTrigger == false ) {
            return;
        }

        if ( onUsedRoadCheckerExit != null ) {
            onUsedRoadCheckerExit( other, parentType );
        }
    }

    private void OnTriggerEnter( Collider other ) {
        if ( other.isTrigger == false ) {
            return;
        }
        Road road = other.GetComponent<Road>();
        if ( road != null ) {
            // Entering either corner road type is also logged through DebugEx before listeners are
            // notified.
            if ( road.GetRoadType() == Road.ROAD_TYPE.CORNER_LEFT ||
                    road.GetRoadType() == Road.ROAD_TYPE.CORNET_RIGHT ) {
                DebugEx.LogError( "Entered : " + road.GetRoadType().ToString(), false );
            }
            if ( onUsedRoadCheckerEnter != null ) {
                onUsedRoadCheckerEnter( other, parentType );
            }
        }

        RoadCorner roadCorner = other.GetComponent<RoadCorner>();
        if ( roadCorner != null ) {
            DebugEx.LogError( "roadCorner : " + roadCorner, false );
            if ( onCornerEnter != null ) {
                onCornerEnter( other, roadCorner.cornerType, parentType );
            }
        }
    }
}
