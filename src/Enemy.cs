/*
 * A chaser that runs along its own track of roads, turns at corners and, in some game modes, fires
 * bullets back along its path. Static game and road events drive it. They are hooked in Start and
 * removed in OnDestroy. The start event leaves FORCE_STOP, so Update does nothing before it. Enter
 * events tagged ENEMY keep scriptLastEnterRoad current. Corner events raise turn flags that Update
 * consumes. Each frame, the enemy's speed is set from the player's speed according to how far
 * apart their road sequences are. A turn is a timed coroutine that blocks forward motion through
 * actionCoolTime and state TURN, then restores RUN and recomputes the axis directions.
 */
using System;
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour
{
    public enum STATE
    {
        NONE,
        FORCE_STOP,
        RUN,
        TURN,
        JUMP,
        ROLL,
        DIE
    }

    public enum ANIMATION
    {
        NONE = 0,
        RUN = 1,
    }

    const string ANI_NONE = "";
    const string ANI_RUN = "Run";
    const string ANI_ATTACK_READY = "EnemyAttackReady";

    public float turnDuration = 0.25f;
    public float sideSpeed = 1f;
    /// <summary>
    /// Begins in FORCE_STOP, which Update checks, so the enemy stays still until OnStartGame calls
    /// Run.
    /// </summary>
    public STATE state = STATE.FORCE_STOP;
    /// <summary>
    /// lookDir and rightDir must stay whole axis vectors, with one component at 1 or -1, for
    /// movement to happen; SetLookDir keeps them that way.
    /// </summary>
    public Vector3 lookDir = new Vector3(0, 0, 1);
    public Vector3 rightDir = new Vector3(1, 0, 0);
    public float runSpeed = 1;

    private bool isRightTurnReady;
    private bool isLeftTurnReady;
    /// <summary>
    /// The accumulated target yaw in degrees. It is not wrapped, so four left turns leave it at
    /// -360.
    /// </summary>
    private float curAngle;
    public float actionCoolTime;
    private float speedMod = 1;
    public float attackCoolTime = 10f;
    public float attackStartTime = 20f;

    public ANIMATION aniState = ANIMATION.NONE;
    public Animation ani;
    public float lastAttackTime;
    private bool isAttacked;
    /// <summary>
    /// Changed only by OnUsedRoadCheckerEnter and read every frame for spacing, side centring,
    /// attack checks and bullet parenting.
    /// </summary>
    private Road scriptLastEnterRoad;
    /// <summary>
    /// The number of roads the enemy may lead the player by before it slows down.
    /// </summary>
    public int playerWaitRoadTerm;

    void Start()
    {
        if (ani != null)
        {
            ani.Play(ANI_RUN);
            ani.Stop();
            ani.Rewind();
        }
        SetAnimation(ANIMATION.NONE);

        GameController.onStartGame             += OnStartGame;
        Player.onChangedDistance               += OnChangedDistance;
        UsedRoadChecker.onCornerEnter          += OnCornerEnter;
        Player.onResetPos                      += OnPlayerResetPos;
        GameController.onContinueGame          += OnContinueGame;
        UsedRoadChecker.onUsedRoadCheckerEnter += OnUsedRoadCheckerEnter;
    }

    void OnDestroy()
    {
        GameController.onStartGame             -= OnStartGame;
        Player.onChangedDistance               -= OnChangedDistance;
        UsedRoadChecker.onCornerEnter          -= OnCornerEnter;
        Player.onResetPos                      -= OnPlayerResetPos;
        GameController.onContinueGame          -= OnContinueGame;
        UsedRoadChecker.onUsedRoadCheckerEnter -= OnUsedRoadCheckerEnter;
    }

    void OnStartGame()
    {
        lastAttackTime = Time.time;
        Run();
    }

    void OnChangedDistance(float preDist, float curDist)
    {
    }

    void Update()
    {
        if (GameController.state == GameController.STATE.DIE)
            return;

        if(GameController.state != GameController.STATE.START && GameController.state != GameController.STATE.PLAY)
            return;

        if (state == STATE.FORCE_STOP)
            return;

        Road playerEnterRoad = Player.scriptLastEnterRoad;
        float seqDiff = 0;
        try
        {
            // A positive difference means the enemy is on a later road than the player. If either
            // road is missing, the exception is ignored and the difference stays 0, which selects
            // the faster branch.
            seqDiff = scriptLastEnterRoad.GetSequence() - playerEnterRoad.GetSequence();
        }
        catch { }

        //플레이어 대기
        if (seqDiff > 0 && seqDiff  > playerWaitRoadTerm)
        {
            DebugEx.LogError("Wait Player", false);
            speedMod = 0.2f;
        }
        else //플레이어가 도망간 상황
        {
            DebugEx.LogError("Run Away", false);
            speedMod = 1.2f;
        }

        runSpeed = Player.instance.runSpeed * speedMod;

        // Resumes running once a turn's cooldown has run out; TURN is excluded because
        // CoRotateEnemy itself calls Run when the rotation finishes.
        if (actionCoolTime <= 0 && state != STATE.RUN && state != STATE.TURN)
        {
            Run();
        }

        // Forward motion pauses during a turn, but side centring below still runs with the old
        // rightDir.
        if (state != STATE.TURN)
            MovePos();

        CheckMoveSide();

        // The cooldown is clamped at 0 so isActionEnd stays true rather than drifting negative.
        actionCoolTime -= Time.deltaTime;

        if (actionCoolTime < 0)
            actionCoolTime = 0;

        // Turns are checked after movement, so a corner flagged during this frame's physics starts
        // rotating in the same Update.
        CheckAutoTurn();

        CheckAttack();
    }

    void DoTest()
    {
        if(Input.GetKey(KeyCode.Space))
        {
            DoAttack();
        }
    }

    /// <summary>
    /// Unless forced, it waits for actionCoolTime to reach 0. It also returns early when already
    /// running, so the run clip is not restarted every frame.
    /// </summary>
    void Run(bool isForce = false)
    {
        if (!isForce && !isActionEnd())
            return;
        
        if (state == STATE.RUN)
            return;

        SetState(STATE.RUN);
        SetAnimation(ANIMATION.RUN);
    }

    /// <summary>
    /// Returns the played clip's length, or 0 when the type is unchanged, is NONE, or there is no
    /// Animation component. Switching to NONE only stops playback.
    /// </summary>
    float SetAnimation(ANIMATION aniType)
    {
        if (aniState == aniType)
            return 0;

        aniState = aniType;
        string aniClipName = string.Empty;

        switch (aniType)
        {
            #region [ 애니 클립 이름 저장 ]
            case ANIMATION.NONE:
                aniClipName = string.Empty;
                ani.Stop();
                break;
            case ANIMATION.RUN:
                aniClipName = ANI_RUN;
                break;
                #endregion

        }
        if (string.IsNullOrEmpty(aniClipName))
            return 0;

        if (ani != null)
        {
            ani.Stop();
            ani.Play(aniClipName);
            AnimationClip a_Clip = ani.GetClip(aniClipName);
            DebugEx.Log(string.Format("aniname : {0}, length : {1}, frameRate : {2}", aniClipName, a_Clip.length, a_Clip.frameRate), false);
            return a_Clip.length;
        }

        return 0;
    }

    void SetState(STATE state)
    {
        if (this.state == state)
            return;

        this.state = state;
        DebugEx.Log("Enemy SetState : " + state);
        DebugEx.Log(state.ToString(), true);
    }

    void MovePos()
    {
        SetMoveDistance();
    }

    void CheckMoveSide()
    {
        // Each frame the enemy closes a fraction of its sideways offset from the road's centre,
        // set by sideSpeed * deltaTime. For example, an offset of 1 with sideSpeed 1 at 60 fps
        // moves about 0.017 units, so it eases in rather than snapping. Only the component along
        // the right axis is corrected.
        Vector3 diffVec = scriptLastEnterRoad.transform.position - transform.position;
       
        Vector3 resultPos = Vector3.zero;
  
        // Only an axis whose component is exactly 1 or -1 is used; SetLookDir rounds the
        // vectors to whole numbers so this test holds after a turn.
        if(CheckDirValid(rightDir.x))
        {
            resultPos = new Vector3(diffVec.x, 0, 0);
        }
        else if(CheckDirValid(rightDir.z))
        {
            resultPos = new Vector3(0, 0, diffVec.z);
        }

        transform.position += resultPos * sideSpeed * Time.deltaTime;
    }

    /// <summary>
    /// Moves in local space along the one whole axis of lookDir by runSpeed * deltaTime; x is
    /// tested first, and a non-axis lookDir leaves the enemy in place.
    /// </summary>
    void SetMoveDistance()
    {
        Vector3 originPos = transform.localPosition;
        float speed = runSpeed * Time.deltaTime;

        if (CheckDirValid(lookDir.x))
        {
            transform.localPosition = new Vector3(originPos.x + lookDir.x * speed, transform.localPosition.y, transform.localPosition.z);
		}
        else if( CheckDirValid(lookDir.z))
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, originPos.z + lookDir.z * speed);
        }

		DebugEx.Log(" pos : " + transform.localPosition.x + "," + transform.localPosition.y + "," + transform.localPosition.z);
		DebugEx.Log(" resultSpeed : " + lookDir.z * speed);
		DebugEx.Log(" speed : " + runSpeed);
    }

    bool CheckDirValid(float dirValue)
    {
        // Exact float comparison; values such as 0.9999 fail, which is why SetLookDir rounds.
        if (dirValue == 1 || dirValue == -1)
            return true;

        return false;
    }

    void CheckAutoTurn()
    {
        if (isLeftTurnReady)
        {
            ChangeDirection(Define.DIRECTION.LEFT);
            isLeftTurnReady = false;
        }

        if (isRightTurnReady)
        {
            ChangeDirection(Define.DIRECTION.RIGHT);
            isRightTurnReady = false;
        }
    }

    void CheckAttack()
    {
        #region [ 공격 ]
        if (GameController.staticGameMode != Define.GAME_MODE.CLASSIC && GameController.staticGameMode != Define.GAME_MODE.SPEED_RACER)
            return;

		// The long start delay unlocks the first attack and the shorter cooldown each later one,
		// e.g. with 20 and 10 the first comes 20 s after the start, then one every 10 s.
		if ((isAttacked ? attackCoolTime : attackStartTime) + lastAttackTime <= Time.time)
		{
			// This returns only when both x and z differ. Enemy (0,0,1) against player (1,0,0) is
			// skipped, while a player facing (0,0,1) or (0,0,-1) shares x = 0 and passes.
			if (Player.lookDir.x != lookDir.x && Player.lookDir.z != lookDir.z) //같은 라인이 아닌 경우
				return;

			Road playerEnterRoad = Player.scriptLastEnterRoad;

			// The enemy must be at least 3 roads from the player, in either direction, and the
			// player must not be on a corner. If not, the attack is retried next frame because
			// lastAttackTime is left unchanged.
			float playerBlockMinTerm = 3f;
            float term = Mathf.Abs(scriptLastEnterRoad.GetSequence() - playerEnterRoad.GetSequence());
            if(term < playerBlockMinTerm)
                return;

            if (playerEnterRoad.GetRoadType() == Road.ROAD_TYPE.CORNER_LEFT || playerEnterRoad.GetRoadType() == Road.ROAD_TYPE.CORNET_RIGHT)
                return;

            // The timer restarts when the wind-up starts, not when the bullet leaves 2.5 s later.
            DoAttackReady();
			lastAttackTime = Time.time;
			isAttacked = true;
		}
        #endregion
    }

    void DoAttackReady()
    {
        float attackDuration = 2.5f;
        ani.Play(ANI_ATTACK_READY);
        // The run clip is no longer playing, so DoAttack's SetAnimation plays it again.
        aniState = ANIMATION.NONE;
        // Invoke looks the method up by name, so renaming DoAttack breaks the delayed shot.
        Invoke("DoAttack", attackDuration);
    }
    
    public void DoAttack()
    {
        DebugEx.Log("Enemy Attack");
        Sound.Manager.Play(Sound.Effect.Corki_Bullet);
        SpawnBullet();
        SetAnimation(ANIMATION.RUN);
    }


    void SpawnBullet()
    {
        GameObject spawnObj = (GameObject)Manager.ResourceManager.Instance.Instantiate(Manager.ResourceType.Type.GameObject_EnemyBullet, "EnemyBullet");
        spawnObj.transform.localRotation = transform.localRotation;
        // x and z come from the enemy and y from the bullet prefab. The bullet's lookDir is the
        // enemy's reversed, so it flies back the way the enemy came.
        spawnObj.transform.localPosition = new Vector3(transform.localPosition.x, spawnObj.transform.localPosition.y, transform.localPosition.z);
        spawnObj.transform.parent = scriptLastEnterRoad.transform;
        var script = spawnObj.GetComponent<EnemyBullet>();
        script.lookDir = -lookDir;
    }

    void OnCornerEnter(Collider col, RoadCorner.CORNER_TYPE cornerType, UsedRoadChecker.PARENT_TYPE parentType)
    {
        if (parentType != UsedRoadChecker.PARENT_TYPE.ENEMY)
            return;

        RoadCorner script = col.gameObject.GetComponent<RoadCorner>();

        // The flag lives on the corner object, so each corner turns the enemy at most once even if
        // its collider is entered again.
        if (script.isEnemyEntered)
            return;

        script.isEnemyEntered = true;

        if (cornerType == RoadCorner.CORNER_TYPE.LEFT)
        {
            isLeftTurnReady = true;
            isRightTurnReady = false;
        }
        else if (cornerType == RoadCorner.CORNER_TYPE.RIGHT)
        {
            isRightTurnReady = true;
            isLeftTurnReady = false;
        }
        else
        {
            isRightTurnReady = false;
            isLeftTurnReady = false;
        }
    }

    void ChangeDirection(Define.DIRECTION direction)
    {
        // TURN plus a cooldown of turnDuration stops Update from calling Run or moving forward
        // until the coroutine finishes.
        SetState(STATE.TURN);
        SetActionCoolTime(turnDuration);
        StartCoroutine(CoRotateEnemy(direction));
    }

    IEnumerator CoRotateEnemy(Define.DIRECTION direction)
    {
        Vector3 vecResultRot = Vector3.zero;

        float rotDegree = 0;

        if (direction == Define.DIRECTION.LEFT)
        {
            rotDegree = -90;
        }
        else if (direction == Define.DIRECTION.RIGHT)
        {
            rotDegree = 90;
        }

        // The final yaw is computed up front and cast to int. For example, curAngle 90 with a
        // right turn gives 180, and the loop snaps to it at the end.
        vecResultRot = new Vector3(0, (int)(curAngle + rotDegree), 0);

        Vector3 sumRotAmount = Vector3.zero;
        while (true)
        {
            // Rotates rotDegree / turnDuration degrees per second, e.g. 90 over the default 0.25 s
            // is 360 degrees per second. It stops once the summed amount reaches 90, so frame
            // timing cannot overshoot.
            Vector3 deltaRot = new Vector3(0, rotDegree, 0) * Time.deltaTime / turnDuration;
            sumRotAmount += deltaRot;
            gameObject.transform.localRotation = Quaternion.Euler(gameObject.transform.localRotation.eulerAngles + deltaRot);

            if (Mathf.Abs(sumRotAmount.y) >= Mathf.Abs(rotDegree))
            {
                gameObject.transform.localRotation = Quaternion.Euler(vecResultRot);
                break;
            }
            yield return null;
        }

        // The cooldown must be cleared before Run, which otherwise refuses while actionCoolTime is
        // above 0. SetLookDir then updates the axes in the same frame, before the next MovePos.
        SetActionCoolTime(0);

        curAngle = curAngle + rotDegree;

        Run();

        SetLookDir(direction);
    }

    void SetActionCoolTime(float coolTime)
    {
        actionCoolTime = coolTime;
    }

    bool isActionEnd()
    {
        if (actionCoolTime <= 0)
            return true;

        return false;
    }

    void SetLookDir(Define.DIRECTION direction)
    {
        lookDir = gameObject.transform.forward;
        // Rounding turns float noise such as 0.99999 into a whole axis value of 1, 0 or -1.
        lookDir = new Vector3(Mathf.Round(lookDir.x),Mathf.Round(lookDir.y),Mathf.Round(lookDir.z));

        rightDir = gameObject.transform.right;
        rightDir = new Vector3(Mathf.Round(rightDir.x), Mathf.Round(rightDir.y), Mathf.Round(rightDir.z));
    }

    void OnUsedRoadCheckerEnter(Collider col, UsedRoadChecker.PARENT_TYPE parentType)
    {
        if (parentType != UsedRoadChecker.PARENT_TYPE.ENEMY)
            return;

		Road enterRoad = col.gameObject.GetComponent<Road>();
        if(enterRoad != null)
        {
            // Colliders without a Road component leave the last road unchanged.
            scriptLastEnterRoad = enterRoad;
        }
    }

    void OnPlayerResetPos(Vector3 resetBackPos)
    {
        // Adds the same offset the player's reset event reports, in local space.
        transform.localPosition += resetBackPos;
    }

    void OnContinueGame()
    {
        // Subtracts the world position of the player's last road, which moves the enemy by the
        // same amount as that road's offset from the origin.
        transform.position -= Player.scriptLastEnterRoad.transform.position;
    }
}
