/*
 * Moves a bullet each frame in world space along lookDir at speed units per second, and destroys
 * it selfDestroyDuration seconds after Start.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    public enum PATTERN
    {
        STRAIGHT,
    }

    public float speed = 4;
    public Vector3 lookDir;
    public EnemyBullet parentObj;
    public float createdTime;
    public float selfDestroyDuration = 10;
    public bool isCollider;

    void Start()
    {
        createdTime = Time.time;
    }

    void Update()
    {
        // With the defaults of 4 and 10, a bullet with a unit lookDir travels about 40 units
        // before removal.
        if (createdTime + selfDestroyDuration <= Time.time)
        {
            Destroy(gameObject);
            return;
        }

        float moveAmount = speed * Time.deltaTime;
        Vector3 dirAmount = lookDir * moveAmount;
        transform.position += dirAmount;
    }
}
