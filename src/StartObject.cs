using UnityEngine;

public class StartObject : MonoBehaviour {
    // 시작 할 때 있어야 하는 오브젝트들...
    // 없어지는 거리를 관리한다.
    public Vector3 originPos;
    public float dectiveDistance = 30;
    // Use this for initialization
    void Start() {
        Player.onChangedDistance += OnChangeDistance;
    }

    private void OnDestroy() {
        Player.onChangedDistance -= OnChangeDistance;
    }

    /// <summary>
    /// Hides once distance reaches dectiveDistance: with 30, it hides at 30 but not at 29.9.
    /// </summary>
    void OnChangeDistance( float preDistance, float curDistance ) {
        if ( curDistance >= dectiveDistance ) {
            gameObject.SetActive( false );
            return;
        }
    }

    /// <summary>
    /// Undoes the hide by reactivating and restoring originPos as the local position.
    /// </summary>
    void InitTransform() {
        gameObject.SetActive( true );
        transform.localPosition = originPos;
    }
}
