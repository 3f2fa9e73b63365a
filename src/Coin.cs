/*
 * Spinning pickups that disappear when the player touches them. Every live Coin listens to the
 * static PlayerHitBox.onCoinEnter event, so each instance filters by comparing the reported
 * collider's object with its own. A picked-up coin is moved under RootDeadCoin.trans. A gold coin
 * then slides to deadMovePos_End before being destroyed, while a chest is destroyed at once. The
 * static CreateGold and CreateChest factories spawn coins on spawn points that a Road supplies and
 * return the created objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 동전, 상자 등에 관련된 sc
/// </summary>
public class Coin : MonoBehaviour
{
    public enum COIN_TYPE
    {
        NONE,
        GOLD,
        CHEST,
        END
    }

    /// <summary>
    /// Set by CreateGold to the coin's slot in the road's spawn array, including slots skipped as
    /// null, so gaps keep their rotation steps.
    /// </summary>
    public int coinIndex;
    public COIN_TYPE coinType;

    public Vector3 deadMovePos_Start;
    public Vector3 deadMovePos_End;
    [System.NonSerialized]
    public bool isDead;
    public float deadMoveSpeed;
    /// <summary>
    /// Degrees per second around local y; the default 10 gives one full turn in 36 s.
    /// </summary>
    public float rotateSpeed = 10.0f;
    public float angleTerm = 10;

    public COIN_TYPE GetCoinType()
    {
        return coinType;
    }

    void Start()
    {
        // Subscribed for the object's lifetime and removed in OnDestroy, so destroyed coins stop
        // receiving pickups.
        PlayerHitBox.onCoinEnter += OnPlayerEnterCoin;

        // Gold coins get a yaw offset of coinIndex * angleTerm, e.g. index 3 with angleTerm 10
        // starts 30 degrees ahead. CreateGold calls SetIndex right after activation, and Start
        // runs later, before the first Update, so the offset uses that index.
        if (coinType == COIN_TYPE.GOLD)
        {
            var angle = transform.localEulerAngles;
            transform.localEulerAngles = new Vector3(angle.x, angle.y + (coinIndex * angleTerm), angle.z);
        }
    }

    void OnDestroy()
    {
        PlayerHitBox.onCoinEnter -= OnPlayerEnterCoin;
    }

    void Update()
    {
        var angle = transform.localEulerAngles;
        transform.localEulerAngles = new Vector3(angle.x, angle.y + (rotateSpeed * Time.deltaTime), angle.z);
    }

    public void SetIndex(int index)
    {
        coinIndex = index;
    }

    /// <summary>
    /// The coinType parameter comes from the event and hides the field, so the branch below follows
    /// the type reported by the hit box, not the serialized one.
    /// </summary>
    void OnPlayerEnterCoin(COIN_TYPE coinType, Collider col)
    {
		if (col.gameObject == gameObject)
		{
            isDead = true;
            // Re-parenting happens before the branch, so a sliding gold coin moves in
            // RootDeadCoin's local space.
            transform.parent = RootDeadCoin.trans;

            if (coinType == COIN_TYPE.GOLD)
            {
                StartCoroutine(CoDeadMove());
            }
            else if (coinType == COIN_TYPE.CHEST)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// The end point keeps its configured x and y but takes the start's z. For example, start
    /// (0,0,5) and configured end (3,4,0) give end (3,4,5) and a length of 5, which takes 0.5 s at
    /// a deadMoveSpeed of 10.
    /// </summary>
    public IEnumerator CoDeadMove()
    {
        deadMovePos_Start = gameObject.transform.localPosition;
        deadMovePos_End   = new Vector3(deadMovePos_End.x, deadMovePos_End.y, deadMovePos_Start.z);

        float lenght = (deadMovePos_End - deadMovePos_Start).magnitude;
        Vector3 moveDir = (deadMovePos_End - deadMovePos_Start).normalized; //단위 벡터
        Vector3 curPos = Vector3.zero;

        bool isDestroy = false;

        while (true)
        {
            Vector3 originPos = gameObject.transform.localPosition;
            gameObject.transform.localPosition = originPos + moveDir * deadMoveSpeed * Time.deltaTime;
            curPos = gameObject.transform.localPosition;

            // The distance travelled is measured from the start, not from the last frame, so an
            // overshoot is caught and snapped back to the end point. When start and end are equal,
            // the length is 0 and this branch fires on the first frame.
            if ((curPos - deadMovePos_Start).magnitude >= lenght)
            {
                gameObject.transform.localPosition = (deadMovePos_End);
                isDestroy = true;
                // The snapped position is shown for one frame, and the coin is destroyed on the
                // next pass.
                yield return null;
            }

            if (isDestroy)
            {
                Destroy(gameObject);
                break;
            }
            yield return null;
        }
        yield return null;
    }

    public static List<GameObject> CreateGold(Road lastCreatedRoad)
    {
        // The int overload of Random.Range excludes its upper bound, so only the first three
        // COIN_POS values, 0 to 2, can be chosen.
        Road.COIN_POS randPos = (Road.COIN_POS)UnityEngine.Random.Range(0, 3);
        var arrPos = lastCreatedRoad.GetGoldSpawnPosition(randPos);

        // Returns null when the road has no spawn array, but returns a list, possibly empty, when
        // only some of the slots or instantiations fail.
        if (arrPos == null)
            return null;

        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < arrPos.Length; i++)
        {
            if (arrPos[i] == null)
                continue;
            var coin = (GameObject)Manager.ResourceManager.Instance.Instantiate(Manager.ResourceType.Type.GameObject_Coin, "Coin_Gold");

            if (coin == null)
                continue;

            DebugEx.LogError(string.Format("Coin Created : {0}" , coin.gameObject), true);

            // Setting parent keeps the world transform, so the prefab's local scale, position and
            // rotation are saved here and put back afterwards. The coin then sits at the same
            // offset from its spawn point as it has in the prefab.
            Vector3 coinScale = coin.transform.localScale;
			Vector3 coinLocalPos = coin.transform.localPosition;
			Quaternion quatRot = coin.transform.localRotation;

			coin.transform.parent = arrPos[i];
			coin.transform.localScale = coinScale;
			coin.transform.localPosition = coinLocalPos;
			coin.transform.localRotation = quatRot;
            coin.SetActive(true);

            Coin script = coin.GetComponent<Coin>();
            script.SetIndex(i);

            list.Add(coin);
        }
        return list;
    }

    /// <summary>
    /// Places one chest on slot 3 of the BOTTOM_MIDDLE spawn array. It returns null when the array
    /// or that slot is null or instantiation fails.
    /// </summary>
    public static List<GameObject> CreateChest(Road lastCreatedRoad)
    {
        // 일단 가운데 밑에 고정
        Road.COIN_POS coinPos = Road.COIN_POS.BOTTOM_MIDDLE;
        var arrPos = lastCreatedRoad.GetGoldSpawnPosition(coinPos);

        if (arrPos == null)
            return null;

        List<GameObject> list = new List<GameObject>();
        // Any exception, such as an array with fewer than four slots, is swallowed, and the list
        // built so far is returned, possibly empty.
        try
        {
            if (arrPos[3] == null)
                return null;

            var coin = (GameObject)Manager.ResourceManager.Instance.Instantiate(Manager.ResourceType.Type.GameObject_Coin, "Coin_Chest");

            if (coin == null)
                return null;

            DebugEx.LogError(string.Format("Coin Created : {0}", coin.gameObject), true);

            Vector3 coinScale = coin.transform.localScale;
			Vector3 coinLocalPos = coin.transform.localPosition;
			Quaternion quatRot = coin.transform.localRotation;

			coin.transform.parent = arrPos[3];
			coin.transform.localScale = coinScale;
			coin.transform.localPosition = coinLocalPos;
			coin.transform.localRotation = quatRot;
            coin.SetActive(true);

            // SetIndex is not called, so a chest keeps its serialized coinIndex; the index only
            // matters for gold.
            list.Add(coin);
        }
        catch { }

        return list;
    }
}
