/*
 * Turns the player hit box's trigger contacts into static events for barricades, coins, roads and
 * enemy bullets. Each entering collider is checked against all four component types in turn, so
 * one collider carrying several of them raises several events. On exit, only barricades are
 * reported. Each event fires only when the matching component is present and at least one listener
 * is attached.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHitBox : MonoBehaviour {

    public delegate void EventBarricadeEnter( Barricade.BARRICADE_TYPE barricadeType );
    public static EventBarricadeEnter onBarricadeEnter;

    public delegate void EventBarricadeExit( Barricade.BARRICADE_TYPE barricadeType );
    public static EventBarricadeExit onBarricadeExit;

    public delegate void EventCoinEnter( Coin.COIN_TYPE coinType, Collider col );
    public static EventCoinEnter onCoinEnter;

    public delegate void EventRoadEnter( Road.ROAD_TYPE roadType, Collider col );
    public static EventRoadEnter onRoadEnter;

    public delegate void EventEnemyBulletEnter( EnemyBullet scriptBullet, Collider col );
    public static EventEnemyBulletEnter onEnemyBulletEnter;

    private void OnTriggerEnter( Collider col ) {
        CheckBarricadeEnter( col );
        CheckCoinEnter( col );
        CheckRoadEnter( col );

        CheckEnemyBulletEnter( col );
    }

    private void CheckBarricadeEnter( Collider col ) {
        Barricade bar = col.gameObject.GetComponent<Barricade>(); // col가 바리게이트 인지 확인한다.
        if ( bar != null && onBarricadeEnter != null ) { // 바리게이트가 맞으면.. 해당 바리게이트 타입을 넘겨준다.
            // On entry the type is read from the barricade's parentObj, while the exit check reads
            // it from the barricade itself.
            onBarricadeEnter( bar.parentObj.GetBarricadeType() );
        }
    }

    private void CheckCoinEnter( Collider col ) {
        Coin coinScript = col.gameObject.GetComponent<Coin>();
        if ( coinScript != null ) {
            // A coin already flagged as dead is skipped, so touching it again raises no second
            // event.
            if ( coinScript.isDead ) {
                return;
            }
            if ( onCoinEnter != null ) {
                onCoinEnter( coinScript.GetCoinType(), col );
            }
        }
    }

    private void CheckRoadEnter( Collider col ) {
        Road road = col.gameObject.GetComponent<Road>();
        if ( road != null && onRoadEnter != null ) {
            onRoadEnter( road.GetRoadType(), col );
        }
    }

    private void CheckEnemyBulletEnter( Collider col ) {
        EnemyBullet bullet = col.gameObject.GetComponent<EnemyBullet>();
        if ( bullet != null && onEnemyBulletEnter != null ) {
            // Listeners receive the bullet's parentObj, not the bullet component found here,
            // together with the collider.
            onEnemyBulletEnter( bullet.parentObj, col );
        }
    }

    // trigger에서 exit할 때
    private void OnTriggerExit( Collider col ) {
        CheckBarricadeExit( col );
    }

    private void CheckBarricadeExit( Collider col ) {
        Barricade bar = col.gameObject.GetComponent<Barricade>();
        if ( bar != null && onBarricadeExit != null ) {
            onBarricadeExit( bar.GetBarricadeType() );
        }
    }
}
