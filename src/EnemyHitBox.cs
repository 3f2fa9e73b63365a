/*
 * Forwards trigger entries on this object whose collider carries a Road to the static onRoadEnter
 * subscribers, passing the road type and collider; nothing fires without subscribers.
 */
using UnityEngine;

public class EnemyHitBox : MonoBehaviour {

    public delegate void EventRoadEnter(Road.ROAD_TYPE roadType, Collider col);
    public static EventRoadEnter onRoadEnter;

    #region TRIGGER_ENTER
    void OnTriggerEnter(Collider col)
    {
        CheckRoadEnter(col);
    }
    #endregion

    #region CHECKER_ENTER
    void CheckRoadEnter(Collider col)
    {
        Road road = col.gameObject.GetComponent<Road>();
        if (road != null && onRoadEnter != null)
        {
            onRoadEnter(road.GetRoadType(), col);
        }
    }
    #endregion
}
