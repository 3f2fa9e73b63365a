/*
 * Runs the player character of an endless runner. While GameController is in START or PLAY and the
 * player is not force-stopped, Update clamps the speed, returns to running when the action
 * cooldown runs out, moves forward along lookDir, applies tilt-driven side movement, checks for a
 * fall and resolves pending corner turns. Input and collisions arrive through static events (drags
 * and gyro from InputManager, hits from PlayerHitBox and UsedRoadChecker, game flow from
 * GameController). Start subscribes to them and OnDestroy unsubscribes. Progress is shared through
 * static fields (distance, lookDir, rightDir, last road, gold) and broadcast through static
 * delegates. actionCoolTime decides when a new action may start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player : MonoBehaviourBase
{
    /// <summary>
    /// Picks the clip that SetAnimation plays. NONE stops the Animation component and plays no
    /// clip.
    /// </summary>
    public enum ANIMATION
    {
        NONE,
        RUN,
        ROLL
    }

    /// <summary>
    /// FORCE_STOP makes Update return before any movement. It is the starting value and the state
    /// Die sets.
    /// </summary>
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

    /// <summary>
    /// Passed to onDie and kept in lastDieType so listeners can tell which hazard ended the run.
    /// </summary>
    public enum DIE_TYPE
    {
        NONE,
        BARRICADE,
        FALL,
        MONSTER_BULLET
    }

    private const string ANI_NONE = "";
    private const string ANI_RUN = "Run";
    private const string ANI_ROLL = "Roll";

    public const int MAX_SKILL_GOLD_STORAGE = 100;

    /// <summary>
    /// Assigned in Start, so it refers to the Player whose Start ran most recently.
    /// </summary>
    public static Player instance;

    /// <summary>
    /// Stays FORCE_STOP until OnStartGame or OnContinueGame calls Run. Until then Update does
    /// nothing for this player.
    /// </summary>
    public STATE state = STATE.FORCE_STOP;
    public ANIMATION aniState = ANIMATION.NONE;
    public Vector3 startPos = Vector3.zero;
    public float turnDuration = 0.25f;
    public float sideSpeed = 1f;
    /// <summary>
    /// Jump sets this to float.MaxValue. The cooldown then never counts down to zero on its own, so
    /// the jump lasts until OnRoadEnter calls SetActionEnd.
    /// </summary>
    public float coolTime_Jump = float.MaxValue;
    public float runSpeed = 1f;
    public float limitSideDistance = 10f;
    /// <summary>
    /// Seconds left before a new non-forced action may start. Update subtracts Time.deltaTime each
    /// frame and clamps it at 0.
    /// </summary>
    public float actionCoolTime = 0f;
    /// <summary>
    /// Update clamps runSpeed into [minRunSpeed, maxRunSpeed] every frame before moving. With these
    /// values a speed of 320 is moved with as 160.
    /// </summary>
    public float minRunSpeed = 16f;
    public float maxRunSpeed = 160f;
    public float invincibleSpeed = 320f;
    public float invincibleDuration = 5f;
    public float blinkDuration = 5f;
    public float blinkToggleDuration = 0.2f;
    /// <summary>
    /// How long, in seconds, a side drag made before reaching a corner stays pending in
    /// CheckDelayedTurn.
    /// </summary>
    public float sideDragInputKeepDuration = 0.5f;
    [SerializeField]
    public static float moveDistance = 0f;
    public static float preMoveDistance = 0f;
    [SerializeField]
    public static float movedSideDistance = 0f;
    /// <summary>
    /// Forward travel after which SetMoveDistance shifts the player back to the local x/z origin
    /// and raises onResetPos.
    /// </summary>
    public float posResetDistance = 1000f;
    /// <summary>
    /// A full tilt of 1 maps to this lateral offset from the road centre in CheckMoveSide. For
    /// example, tilt 0.5 with limit 2 targets an offset of 1.
    /// </summary>
    public float sideMoveLimit = 2f;
    public float sideMoveDuration = 0.9f;

    private float preSideDistance = 0f;
    /// <summary>
    /// Changed by exactly ±90 per turn and never wrapped, so four right turns leave it at 360.
    /// </summary>
    private float curAngle = 0f;  //플레이어 회전값(y)
    private bool isLeftTurnReady = false;
    private bool isRightTurnReady = false;
    private bool isStandingOnBarricade = false;
    private Road.ROAD_TYPE lastEnterRoadType = Road.ROAD_TYPE.NONE;
    /// <summary>
    /// Rounded forward axis. SetMoveDistance moves only when its x or z is exactly 1 or -1.
    /// </summary>
    public static Vector3 lookDir = new Vector3(0f, 0f, 1f);
    public static Vector3 rightDir = new Vector3(1f, 0f, 0f);
    public static Transform staticTrans = null;
    /// <summary>
    /// Set by OnUsedRoadCheckerEnter and null after InitStateValue. Auto-mode Update, CheckMoveSide
    /// and OnContinueGame dereference it, so a road must have been entered first.
    /// </summary>
    public static Road scriptLastEnterRoad = null;
    Vector3 originHitColliderScale = Vector3.zero;
    [SerializeField]
    public static int getGoldSum = 0;
    private int dieCount = 0;
    /// <summary>
    /// Counts collected coins without the coin stat multiplier and is zeroed when a skill is used.
    /// getGoldSum holds the multiplied total.
    /// </summary>
    private int skillGoldCount = 0;
    /// <summary>
    /// Marks a side drag made before its corner was reached. CheckDelayedTurn turns if the corner
    /// arrives within sideDragInputKeepDuration.
    /// </summary>
    private bool isKeepSideDragInput_Right = false;
    private bool isKeepSideDragInput_Left = false;
    private float sideDragInputStartTime = 0f;
    public bool isInvincible = false;
    public bool isAutoMode = false;
    DIE_TYPE lastDieType = DIE_TYPE.NONE;
    /// <summary>
    /// Sequence of the road where the last continue started. Auto turning is skipped while
    /// scriptLastEnterRoad still has this sequence.
    /// </summary>
    long continueStartRoadSeq = 0;
    float posResetDistanceCounter = 0f;
    /// <summary>
    /// Signed offset from the road centre, measured along rightDir, so positive means to the
    /// player's right whatever the heading.
    /// </summary>
    float curSidePosX = 0f;
    /// <summary>
    /// Set by each gyro input and cleared when the side sweep hits something. CheckMoveSide runs
    /// only while it is true.
    /// </summary>
    bool isDoSideMove = false;
    float tiltX = 0f;

    public Animation ani;
    public BoxCollider hitCollider;
    public SkinnedMeshRenderer meshRenderer;
    public Material matOrigin;
    public Material matInvincible;

    PlayerSkill playerSkill;

    public static EventChangedDistance onChangedDistance;
    public static EventChangedLookDir onChangedLookDir;
    public static EventOn onStartJump;
    public static EventOn onEndJump;
    public static EventOn onRotateStart;
    public static EventOn onRotateEnd;
    public static EventDie onDie;
    public static EventPlayerGetGold onPlayerGetGold;
    public static EventPlayerGetSkillGold onPlayerGetSkillGold;
    public static EventOn onStartInvincible;
    public static EventOn onStartRoll;
    public static EventResetPos onResetPos;

    /// <summary>
    /// Receives the total distance before and after one frame's movement. The difference is
    /// runSpeed * deltaTime.
    /// </summary>
    public delegate void EventChangedDistance(float preMoveDistance, float curMoveDistance);
    public delegate void EventChangedLookDir(Define.DIRECTION direction, Vector3 playerPos);
    public delegate void EventDie(DIE_TYPE dieType, int dieCount, int goldSum, int distance);
    public delegate void EventOn();
    public delegate void EventPlayerGetGold(Coin.COIN_TYPE coinType, int getGoldCount);
    public delegate void EventPlayerGetSkillGold(int skillGoldCount);
    public delegate void EventResetPos(Vector3 moveBackPos);

    void TestMode()
    {
    }

    /// <summary>
    /// Gravity is turned off here and only turned on by OnStartGame or OnContinueGame, so the
    /// player does not fall while waiting on the start screen.
    /// </summary>
    protected override void Start()
    {
        instance = this;

        this.rigidbody.useGravity = false;

        Init();
        SetAnimation(ANIMATION.NONE);

        InputManager.onDrag += OnDrag;

        // Captured before any roll, so Action_Run can restore full height after Action_Roll halves
        // the collider.
        originHitColliderScale = hitCollider.transform.localScale;

        UsedRoadChecker.onUsedRoadCheckerEnter += OnUsedRoadCheckerEnter;
        UsedRoadChecker.onCornerEnter += OnCornerEnter;

        InputManager.onGyroInputX += OnGyroInputX;

        PlayerHitBox.onBarricadeEnter += OnBarricadeEnter;
        PlayerHitBox.onBarricadeExit += OnBarricadeExit;
        PlayerHitBox.onCoinEnter += OnCoinEnter;
        PlayerHitBox.onRoadEnter += OnRoadEnter;
        PlayerHitBox.onEnemyBulletEnter += OnEnemyBulletEnter;

        GameController.onStartGame += OnStartGame;
        GameController.onContinueGame += OnContinueGame;

        UI.GameHUD._OnSkill += OnUseSkill;
    }
    
    /// <summary>
    /// Removes every handler added in Start. The events are static, so otherwise they would keep
    /// calling into this destroyed object.
    /// </summary>
    protected override void OnDestroy()
    {
        InputManager.onDrag -= OnDrag;

        UsedRoadChecker.onUsedRoadCheckerEnter -= OnUsedRoadCheckerEnter;
        UsedRoadChecker.onCornerEnter -= OnCornerEnter;

        InputManager.onGyroInputX -= OnGyroInputX;

        PlayerHitBox.onBarricadeEnter -= OnBarricadeEnter;
        PlayerHitBox.onBarricadeExit -= OnBarricadeExit;
        PlayerHitBox.onCoinEnter -= OnCoinEnter;
        PlayerHitBox.onRoadEnter -= OnRoadEnter;
        PlayerHitBox.onEnemyBulletEnter -= OnEnemyBulletEnter;

        GameController.onStartGame -= OnStartGame;
        GameController.onContinueGame -= OnContinueGame;

        UI.GameHUD._OnSkill -= OnUseSkill;
    }

    void Init()
    {
        this.gameObject.transform.position = startPos;
        this.gameObject.transform.localRotation = new Quaternion();
        
        // The run clip plays at 2.5 times its authored speed.
        ani[ANI_RUN].speed = 2.5f;

        if (ani != null)
        {
            ani.Stop();
            ani.Rewind();
        }

        InitStateValue();
    }

    void ResetState()
    {
        InitStateValue();
    }

    /// <summary>
    /// Resets per-run values, including the static ones other components read. It also points
    /// staticTrans at this transform.
    /// </summary>
    void InitStateValue()
    {
        aniState = ANIMATION.NONE;

        actionCoolTime = 0f;

        moveDistance = 0f;
        preMoveDistance = 0f;
        movedSideDistance = 0f;
        preSideDistance = 0f;

        lookDir = new Vector3(0f, 0f, 1f);
        rightDir = new Vector3(1f, 0f, 0f);
        staticTrans = this.gameObject.transform;
        curAngle = 0f;
        isLeftTurnReady = false;
        isRightTurnReady = false;
        isStandingOnBarricade = false;
        lastEnterRoadType = Road.ROAD_TYPE.NONE;
        scriptLastEnterRoad = null;
        dieCount = 0;
        getGoldSum = 0;
        skillGoldCount = 0;
        isKeepSideDragInput_Right = false;
        isKeepSideDragInput_Left = false;
        sideDragInputStartTime = 0f;
        isInvincible = false;
        isAutoMode = false;
        lastDieType = DIE_TYPE.NONE;
        continueStartRoadSeq = 0;
        posResetDistanceCounter = 0f;
        curSidePosX = 0f;
        tiltX = 0f;
    }

    /// <summary>
    /// Returns early when the state is unchanged, so the logs fire only on real transitions.
    /// </summary>
    void SetState(STATE state)
    {
        if (this.state == state)
        { return; }

        this.state = state;
        DebugEx.Log("Player SetState : " + state, false);

        DebugEx.Log(state.ToString(), true);
    }

    /// <summary>
    /// Guards run in order: the cooldown unless forced, then not already jumping, then not standing
    /// on a barricade. The jump itself only raises onStartJump. The air time comes from the
    /// rigidbody and gravity, and the MaxValue cooldown blocks Update's Run until landing.
    /// </summary>
    void Jump(bool isForce = false)
    {
        if (!isForce &&
            !isActionEnd())
        { return; }

        if (state == STATE.JUMP)
        { return; }

        if (isStandingOnBarricade)
        { return; }

        SetState(STATE.JUMP);
        SetAnimation(ANIMATION.NONE);
        coolTime_Jump = float.MaxValue;
        SetActionCoolTime(coolTime_Jump);

        Action_Jump();
    }

    /// <summary>
    /// The roll lasts as long as its clip. SetAnimation returns the clip length, and that becomes
    /// the cooldown. If the clip is 1.2 s, Update calls Run about 1.2 s later, which restores the
    /// collider height.
    /// </summary>
    void Roll(bool isForce = false)
    {
        if (!isForce &&
            !isActionEnd())
        { return; }

        if (state == STATE.ROLL)
        { return; }

        if (isStandingOnBarricade)
        { return; }

        SetState(STATE.ROLL);
        // SetAnimation returns 0 if the animation is already ROLL. In that case the cooldown is
        // zero and Update returns to running on the next frame.
        SetActionCoolTime(SetAnimation(ANIMATION.ROLL));

        Action_Roll();

        if (onStartRoll != null)
            onStartRoll();
    }

    /// <summary>
    /// Update calls this unforced once the cooldown reaches zero outside RUN and TURN.
    /// CoRotatePlayer calls it after zeroing the cooldown.
    /// </summary>
    void Run(bool isForce = false)
    {
        if (!isForce &&
            !isActionEnd())
        { return; }

        if (state == STATE.RUN)
        { return; }

        SetState(STATE.RUN);
        SetAnimation(ANIMATION.RUN);

        Action_Run();
    }

    void SetActionEnd()
    {
        SetActionCoolTime(0f);
    }

    void SetActionCoolTime(float coolTime)
    {
        actionCoolTime = coolTime;
    }

    void Action_Jump()
    {
        if (onStartJump != null)
            onStartJump();
    }

    void Action_Roll()
    {
        // Halves the current y scale. Roll refuses to start while already in ROLL, and Run
        // restores the saved scale, so a roll scales from full height.
        hitCollider.transform.localScale = new Vector3(hitCollider.transform.localScale.x,
            hitCollider.transform.localScale.y / 2, hitCollider.transform.localScale.z);
    }

    void Action_Run()
    {
        hitCollider.transform.localScale = originHitColliderScale;
    }

    bool isActionEnd()
    {
        if (actionCoolTime <= 0f)
        { return true; }

        return false;
    }
    
    void MovePos()
    {
        SetMoveDistance();
    }

    /// <summary>
    /// Moves along whichever world axis lookDir holds as ±1. For example, runSpeed 16 at deltaTime
    /// 0.02 moves 0.32 units and adds 0.32 to moveDistance.
    /// </summary>
    void SetMoveDistance()
    {
        Vector3 preLocalPos = transform.localPosition;
        float moveValue = runSpeed * Time.deltaTime;
        
        if (CheckDirValid(lookDir.x))
        {
            transform.localPosition = new Vector3(preLocalPos.x + (lookDir.x * moveValue),
                transform.localPosition.y,
                transform.localPosition.z);
        }
        else if (CheckDirValid(lookDir.z))
        {
            transform.localPosition = new Vector3(transform.localPosition.x,
                transform.localPosition.y,
                preLocalPos.z + (lookDir.z * moveValue));
        }

        if (moveValue != 0f)
        {
            float resultDistance = moveDistance + moveValue;
            preMoveDistance = moveDistance;
            moveDistance = resultDistance;

            if (onChangedDistance != null)
                onChangedDistance(preMoveDistance, moveDistance);
        }

        // The counter grows with every frame's movement. Resets are postponed while turning so the
        // rotation is not disturbed mid-turn.
        posResetDistanceCounter += moveValue;

        if (posResetDistance < posResetDistanceCounter &&
            state != STATE.TURN)
        {
            // Subtracting keeps the overshoot. With posResetDistance 1000 and a counter of 1000.3,
            // the next reset comes after 999.7 more units.
            posResetDistanceCounter -= posResetDistance;
            // Zeroes local x and z but keeps y. For example, a player at (12, 0.5, 1003) moves to
            // (0, 0.5, 0), and listeners receive (-12, 0, -1003) so they can shift the world by
            // the same amount.
            Vector3 moveBackPos = new Vector3(transform.localPosition.x,
                0f,
                transform.localPosition.z);
            transform.localPosition -= moveBackPos;

            if (onResetPos != null)
                onResetPos(-moveBackPos);
        }
    }

    /// <summary>
    /// Step order matters. Run is decided before moving, the fall check follows movement, and the
    /// cooldown is decremented after the actions so a cooldown set this frame is counted from the
    /// next frame.
    /// </summary>
    protected override void Update()
    {
        base.Update();

        if (GameController.state != GameController.STATE.START &&
            GameController.state != GameController.STATE.PLAY)
        {
            DebugEx.Log(GameController.state.ToString(), false);
            return;
        }

        if (state == STATE.FORCE_STOP)
        { return; }

        TestMode();

        runSpeed = Mathf.Clamp(runSpeed, minRunSpeed, maxRunSpeed);

        // TURN is excluded so a turn in progress is not cut short. The rotation itself ends the
        // turn by calling Run.
        if (actionCoolTime <= 0f
            && state != STATE.RUN
            && state != STATE.TURN)
        {
            Run();
        }

        // The player does not move forward while rotating at a corner.
        if (state != STATE.TURN)
        {
            MovePos();
        }

        if (isDoSideMove)
        {
            CheckMoveSide();
        }

        CheckFall();

        actionCoolTime -= Time.deltaTime;

        if(actionCoolTime < 0f)
        { actionCoolTime = 0f; }

        if (Input.GetKeyDown(KeyCode.P))
        {
            Manager.UserInterface.ResetGauge();
        }

        // Manual turns are resolved only outside auto mode. Auto mode is set together with
        // invincibility in SetInvincible.
        if (!isAutoMode &&
            state != STATE.TURN)
        {
            CheckDelayedTurn();
        }

        // In auto mode the player turns at each ready corner, except on the road where the
        // continue began. OnContinueGame already aligned the heading for that road.
        if (isAutoMode &&
            continueStartRoadSeq != scriptLastEnterRoad.GetSequence())
        {
            CheckAutoTurn();
        }
    }

    /// <summary>
    /// Handles a drag made just before a corner. With a keep duration of 0.5 and a drag at t=10.0,
    /// a corner entered at 10.3 turns immediately. If no corner comes by 10.5, the pending drag and
    /// any readiness are cleared. OnDrag clears the opposite flag, so at most one side is pending.
    /// </summary>
    void CheckDelayedTurn()
    {
        if (isKeepSideDragInput_Left)
        {
            if (sideDragInputStartTime + sideDragInputKeepDuration <= Time.time)
            {
                isKeepSideDragInput_Left = false;
                isLeftTurnReady = false;
            }
            else if (isLeftTurnReady)
            {
                Debug.Log("CheckDelayedTurn - left");
                ChangeDirection(Define.DIRECTION.LEFT);
                isKeepSideDragInput_Left = false;
                isLeftTurnReady = false;
            }
        }
        else if (isKeepSideDragInput_Right)
        {
            if (sideDragInputStartTime + sideDragInputKeepDuration <= Time.time)
            {
                isKeepSideDragInput_Right = false;
                isRightTurnReady = false;
            }
            else if (isRightTurnReady)
            {
                Debug.Log("CheckDelayedTurn - right");
                ChangeDirection(Define.DIRECTION.RIGHT);
                isKeepSideDragInput_Right = false;
                isRightTurnReady = false;
            }
        }
    }

    /// <summary>
    /// Turns as soon as OnCornerEnter marks a corner ready, unless a pending drag for that side is
    /// set. In either case the readiness is consumed.
    /// </summary>
    void CheckAutoTurn()
    {
        if (!isAutoMode)
        {
            return;
        }

        if (isLeftTurnReady)
        {
            if (!isKeepSideDragInput_Left)
            {
                ChangeDirection(Define.DIRECTION.LEFT);
            }
            isLeftTurnReady = false;
        }

        if (isRightTurnReady)
        {
            if (!isKeepSideDragInput_Right)
            {
                ChangeDirection(Define.DIRECTION.RIGHT);
            }
            isRightTurnReady = false;
        }
    }

    /// <summary>
    /// Any drop to y &lt;= -2 is a fall death. Die sets FORCE_STOP, so this fires once per life.
    /// </summary>
    void CheckFall()
    {
        if (state == STATE.FORCE_STOP)
        { return; }

        if (gameObject.transform.localPosition.y <= -2f)
        {
            Die(DIE_TYPE.FALL);
        }
    }
    
    /// <summary>
    /// Returns the started clip's length in seconds so callers can use it as a cooldown. It returns
    /// 0 when the animation is unchanged, for NONE, or when there is no Animation component.
    /// </summary>
    float SetAnimation(ANIMATION aniType)
    {
        if (aniState == aniType)
        { return 0f; }

        aniState = aniType;

        string aniName = string.Empty;

        switch (aniType)
        {
            case ANIMATION.NONE:
                aniName = string.Empty;
                ani.Stop();
                break;
            case ANIMATION.ROLL:
                aniName = ANI_ROLL;
                break;
            case ANIMATION.RUN:
                aniName = ANI_RUN;
                break;
        }

        if (string.IsNullOrEmpty(aniName))
        {
            return 0f;
        }

        if (ani != null)
        {
            ani.Stop();
            ani.Play(aniName);
            AnimationClip clip = ani.GetClip(aniName);
            DebugEx.Log(string.Format("aniname : {0}, length : {1}, frameRate : {2}",
                aniName, clip.length, clip.frameRate));

            return clip.length;
        }

        return 0f;
    }

    /// <summary>
    /// Enters TURN with a cooldown of turnDuration. The animated path ends by itself through the
    /// coroutine. The instant path leaves the state at TURN, so the caller has to call Run
    /// afterwards, as OnContinueGame does.
    /// </summary>
    void ChangeDirection(Define.DIRECTION direction, bool isInstant = false)
    {
        SetState(STATE.TURN);
        SetActionCoolTime(turnDuration);

        if (!isInstant)
        {
            StartCoroutine(CoRotatePlayer(direction));
        }
        else
        {
            RotatePlayer(direction);
        }
    }

    /// <summary>
    /// Rotates rotDegree * deltaTime / turnDuration per frame. With turnDuration 0.25 and deltaTime
    /// 0.02 that is 7.2 degrees a frame. After 13 frames the sum is 93.6, which reaches 90, and the
    /// rotation snaps to the exact target. lookDir is refreshed only after the snap, and
    /// onChangedLookDir then reports the new heading.
    /// </summary>
    IEnumerator CoRotatePlayer(Define.DIRECTION direction)
    {
        Vector3 vecResultRot = Vector3.zero;
        float rotDegree = 0f;

        if (direction == Define.DIRECTION.LEFT)
        {
            rotDegree = -90f;
        }
        else if (direction == Define.DIRECTION.RIGHT)
        {
            rotDegree = 90f;
        }

        // The target is cast to int, so only whole-degree headings are kept. The ±90 steps stay
        // exact.
        vecResultRot = new Vector3(0f, (int)(curAngle + rotDegree), 0f);

        Vector3 sumRotAmount = Vector3.zero;

        if (onRotateStart != null)
            onRotateStart();

        while (true)
        {
            Vector3 deltaRot = new Vector3(0f, rotDegree, 0f) * Time.deltaTime / turnDuration;
            sumRotAmount += deltaRot;

            gameObject.transform.localRotation = Quaternion.Euler(
                gameObject.transform.localRotation.eulerAngles + deltaRot);

            // Comparing magnitudes makes the check work for both signs. A direction other than
            // LEFT or RIGHT gives 0 >= 0 and ends on the first frame without rotating.
            if (Mathf.Abs(sumRotAmount.y) >= Mathf.Abs(rotDegree))
            {
                gameObject.transform.localRotation = Quaternion.Euler(vecResultRot);
                break;
            }

            yield return null;
        }
        
        SetActionCoolTime(0f);

        // curAngle changes only after the rotation completes, so the target is computed from the
        // heading before the turn.
        curAngle = curAngle + rotDegree;

        Run();

        if (onRotateEnd != null)
            onRotateEnd();

        SetLookDir(direction);
        if (onChangedLookDir != null)
            onChangedLookDir(direction, gameObject.transform.position);
    }

    /// <summary>
    /// Same end state as CoRotatePlayer in a single frame, but it does not call Run. The state
    /// stays TURN until the caller runs.
    /// </summary>
    void RotatePlayer(Define.DIRECTION direction)
    {
        Vector3 vecResultRot = Vector3.zero;
        float rotDegree = 0f;

        if (direction == Define.DIRECTION.LEFT)
        {
            rotDegree = -90f;
        }
        else if (direction == Define.DIRECTION.RIGHT)
        {
            rotDegree = 90f;
        }

        vecResultRot = new Vector3(0f, curAngle + rotDegree, 0f);

        if (onRotateStart != null)
            onRotateStart();

        gameObject.transform.localRotation = Quaternion.Euler(vecResultRot);

        SetActionCoolTime(0f);

        curAngle = curAngle + rotDegree;

        if (onRotateEnd != null)
            onRotateEnd();

        SetLookDir(direction);
        if (onChangedLookDir != null)
            onChangedLookDir(direction, gameObject.transform.position);
    }

    void SetLookDir(Define.DIRECTION direction)
    {
        lookDir = gameObject.transform.forward;
        // The float axes are rounded to -1, 0 or 1, so after a 90 degree turn a forward of about
        // (0.99999, 0, 0) becomes (1, 0, 0) and passes CheckDirValid.
        lookDir = new Vector3(Mathf.Round(lookDir.x), Mathf.Round(lookDir.y), Mathf.Round(lookDir.z));

        // rightDir is rounded the same way. CheckMoveSide uses it to pick the lateral axis and its
        // sign.
        rightDir = gameObject.transform.right;
        rightDir = new Vector3(Mathf.Round(rightDir.x), Mathf.Round(rightDir.y), Mathf.Round(rightDir.z));
        DebugEx.LogError("lookDir : " + lookDir, true);
    }

    /// <summary>
    /// dieCount is not reset on continue, only by InitStateValue, so onDie reports the deaths of
    /// the whole run. Gravity is turned off so the body stays where it died.
    /// </summary>
    void Die(DIE_TYPE dieType)
    {
        DebugEx.LogError("DieType : " + dieType, false);
        lastDieType = dieType;

        dieCount++;

        SetState(STATE.FORCE_STOP);
        SetAnimation(ANIMATION.NONE);
        this.rigidbody.useGravity = false;

        if (onDie != null)
            onDie(dieType, dieCount, getGoldSum, (int)moveDistance);
    }

    /// <summary>
    /// The base values plus PlayerManager stat bonuses give the length and speed of an
    /// invincibility.
    /// </summary>
    float ResultInvincibleDuration()
    {
        return invincibleDuration +
            Singleton<PlayerManager>.Instance.GetStatInvincibleTime();
    }

    float ResultInvincibleSpeed()
    {
        return invincibleSpeed +
            Singleton<PlayerManager>.Instance.GetStatInvincibleSpeed();
    }

    public void DoInvincible()
    {
        StartCoroutine(CoInvincible());
    }

    /// <summary>
    /// For the first part the player is invincible at the boosted speed. During the final
    /// blinkDuration seconds the material toggles every blinkToggleDuration, and runSpeed goes back
    /// to the speed saved at the start. With duration 5 and blinkDuration 5, blinking starts
    /// immediately. At the end the saved colour is restored and SetInvincible(false) also ends auto
    /// mode.
    /// </summary>
    public IEnumerator CoInvincible()
    {
        float startTime = Time.time;

        SetInvincible(true);

        bool isAlphaUp = true;
        float blinkStartTime = 0f;
        Color originColor = meshRenderer.material.color;

        if (onStartInvincible != null)
            onStartInvincible();

        float originSpeed = runSpeed;
        runSpeed = ResultInvincibleSpeed();

        float invincibleEndTime = startTime + ResultInvincibleDuration();

        while (true)
        {
            if (invincibleEndTime <= Time.time)
            {
                meshRenderer.material.color = new Color(originColor.r, originColor.g, originColor.b, originColor.a);
                break;
            }
            else if (invincibleEndTime - blinkDuration <= Time.time)
            {
                // Zero marks the blink phase as not yet started. The first blink frame stores the
                // current time.
                if (blinkStartTime == 0f)
                { blinkStartTime = Time.time; }

                if (blinkStartTime + blinkToggleDuration <= Time.time)
                {
                    blinkStartTime = Time.time;

                    if (isAlphaUp)
                    {
                        isAlphaUp = false;
                        meshRenderer.material = matInvincible;
                    }
                    else if (!isAlphaUp)
                    {
                        isAlphaUp = true;
                        meshRenderer.material = matOrigin;
                    }
                }

                // Reassigned on every blink-phase frame, so the boosted speed ends when blinking
                // begins, not at the end.
                runSpeed = originSpeed;
            }
            yield return null;
        }

        SetInvincible(false);
    }

    /// <summary>
    /// Auto mode is tied to invincibility. While invincible, corners are turned automatically and
    /// horizontal drags are ignored.
    /// </summary>
    public void SetInvincible(bool isActive)
    {
        isInvincible = isActive;
        isAutoMode = isActive;

        if (isActive)
        {
            meshRenderer.material = matInvincible;
        }
        else
        {
            meshRenderer.material = matOrigin;
        }
    }

    void OnStartGame()
    {
        this.rigidbody.useGravity = true;

        Run();
    }

    /// <summary>
    /// Order matters. The sequence of the current road is recorded and the player goes back to
    /// startPos with side and turn input cleared. If the last road was a corner, the player turns
    /// instantly from its current heading, and Run then takes it out of TURN. Invincibility covers
    /// the restart.
    /// </summary>
    void OnContinueGame()
    {
        this.rigidbody.useGravity = true;

        continueStartRoadSeq = scriptLastEnterRoad.GetSequence();

        isStandingOnBarricade = false;
        ResetPosition();

        movedSideDistance = 0f;
        preSideDistance = 0f;

        actionCoolTime = 0f;
        isLeftTurnReady = false;
        isRightTurnReady = false;
        isKeepSideDragInput_Right = false;
        isKeepSideDragInput_Left = false;

        if (lastEnterRoadType == Road.ROAD_TYPE.CORNER_LEFT)
        {
            ChangeDirection(Define.DIRECTION.LEFT, true);
        }
        else if (lastEnterRoadType == Road.ROAD_TYPE.CORNET_RIGHT)
        {
            ChangeDirection(Define.DIRECTION.RIGHT, true);
        }

        Run();

        DoInvincible();
    }

    /// <summary>
    /// Skill gold is zeroed before the skill is looked up. A missing skill entry still spends the
    /// gathered gold.
    /// </summary>
    void OnUseSkill()
    {
        skillGoldCount = 0;

        int selectCharID = Singleton<PlayerManager>.Instance.GetSelectCharID();
        Table.SkillData skillData = Singleton<Table.Skill>.Instance.Find(selectCharID);

        UseSkill(skillData);
    }

    void UseSkill(Table.SkillData skillData)
    {
        if (skillData == null)
        { return; }

        // A new PlayerSkill is created on each use, and the field keeps only the latest one.
        playerSkill = PlayerSkill.CreateInstance(this, skillData);
        playerSkill.UseSkill();

        Debug.Log("UseSkill : " + (Table.SkillData.SKILL_ID)playerSkill.skillID);
    }

    void ResetPosition()
    {
        this.transform.localPosition = startPos;
    }

    /// <summary>
    /// Ignored outside PLAY. Vertical drags jump or roll. A horizontal drag turns at once if a
    /// corner is ready. Otherwise it is stored as pending with a timestamp and cancels any pending
    /// drag the other way. Repeating a drag in the same direction does not restart the timer.
    /// </summary>
    void OnDrag(Define.DRAG_TYPE type, float dragLength)
    {
        if (GameController.state != GameController.STATE.PLAY)
        { return; }

        switch (type)
        {
            case Define.DRAG_TYPE.DOWN_UP:
                Jump();
                break;
            case Define.DRAG_TYPE.UP_DOWN:
                Roll();
                break;
            case Define.DRAG_TYPE.RIGHT_LEFT:
                if (!isAutoMode)
                {
                    if (isLeftTurnReady)
                    {
                        if (!isKeepSideDragInput_Left)
                        {
                            ChangeDirection(Define.DIRECTION.LEFT);
                            Debug.Log("OnDrag - left ");
                        }
                        isLeftTurnReady = false;
                    }
                    else if (!isKeepSideDragInput_Left)
                    {
                        isKeepSideDragInput_Left = true;
                        isKeepSideDragInput_Right = false;
                        sideDragInputStartTime = Time.time;
                    }
                }
                break;
            case Define.DRAG_TYPE.LEFT_RIGHT:
                if (!isAutoMode)
                {
                    if (isRightTurnReady)
                    {
                        if (!isKeepSideDragInput_Right)
                        {
                            ChangeDirection(Define.DIRECTION.RIGHT);
                        }
                        isRightTurnReady = false;
                    }

                    else if (!isKeepSideDragInput_Right)
                    {
                        isKeepSideDragInput_Right = true;
                        isKeepSideDragInput_Left = false;
                        sideDragInputStartTime = Time.time;
                    }
                }
                break;
            case Define.DRAG_TYPE.NONE:
                break;
        }
    }

    /// <summary>
    /// Only the player's own checker counts. Each Road is taken once through isEntered, and that
    /// sets the last road and its type used for continues and side movement.
    /// </summary>
    void OnUsedRoadCheckerEnter(Collider col, UsedRoadChecker.PARENT_TYPE parentType)
    {
        if (parentType != UsedRoadChecker.PARENT_TYPE.PLAYER)
        { return; }

        Road scriptRoad = col.gameObject.GetComponent<Road>();
        if (scriptRoad != null)
        {
            if (scriptRoad.isEntered)
            { return; }

            scriptRoad.isEntered = true;

            scriptLastEnterRoad = scriptRoad;

            lastEnterRoadType = scriptRoad.GetRoadType();
        }
    }

    /// <summary>
    /// Each corner is taken once through isPlayerEntered. Entering one makes exactly one side ready
    /// and clears the other. Any other corner type clears both.
    /// </summary>
    void OnCornerEnter(Collider col, RoadCorner.CORNER_TYPE cornerType, UsedRoadChecker.PARENT_TYPE parentType)
    {
        if (parentType != UsedRoadChecker.PARENT_TYPE.PLAYER)
        { return; }

        RoadCorner scriptCorner = col.gameObject.GetComponent<RoadCorner>();

        if (scriptCorner.isPlayerEntered == true)
        { return; }

        scriptCorner.isPlayerEntered = true;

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

    /// <summary>
    /// Only records the tilt and enables side movement. CheckMoveSide applies it during Update.
    /// </summary>
    void OnGyroInputX(float tiltX)
    {
        if (GameController.state != GameController.STATE.PLAY)
        { return; }

        if (state == STATE.FORCE_STOP)
        { return; }

        this.tiltX = tiltX;

        isDoSideMove = true;
    }

    /// <summary>
    /// Requires an exact ±1. That works because SetLookDir rounds the axes and the initial
    /// directions are exact.
    /// </summary>
    bool CheckDirValid(float dirValue)
    {
        if (dirValue == 1f || dirValue == -1f)
        { return true; }

        return false;
    }

    /// <summary>
    /// Eases toward tiltX * sideMoveLimit by a fraction deltaTime / sideMoveDuration of the gap
    /// each frame. For example, target 1 and offset 0.2 give a gap of 0.8. With deltaTime 0.02 and
    /// duration 0.9 the step is about 0.0178. Mathf.Lerp clamps its fraction to 1.
    /// </summary>
    void CheckMoveSide()
    {
        Vector3 roadPos = scriptLastEnterRoad.transform.position;
        if (CheckDirValid(rightDir.x))
        {
            curSidePosX = gameObject.transform.position.x - roadPos.x;
            if (rightDir.x == -1f)
                curSidePosX *= -1f;
        }
        else if (CheckDirValid(rightDir.z))
        {
            curSidePosX = gameObject.transform.position.z - roadPos.z;
            if (rightDir.z == -1f)
                curSidePosX *= -1f;
        }

        float resultSideX = 0f;

        
        resultSideX = tiltX * sideMoveLimit;

        float moveAmount = resultSideX - curSidePosX;

        // The gap is measured along rightDir. It is turned back into a world-axis amount by
        // flipping it when rightDir points down the negative axis.
        if (rightDir.x == -1f || rightDir.z == -1f)
        {
            moveAmount = -moveAmount;
        }

        Vector3 localPos = transform.localPosition;

        float tempX = Mathf.Lerp(0f, moveAmount, Time.deltaTime * (1f / sideMoveDuration));

        // A zero step needs no move and no collision sweep.
        if (tempX == 0f)
        { return; }

        float resultX = 0f;
        if (CheckDirValid(rightDir.x))
        {
            resultX = localPos.x;
        }
        else if (CheckDirValid(rightDir.z))
        {
            resultX = localPos.z;
        }

        Vector3 newPos = Vector3.zero;

        if (CheckDirValid(rightDir.x))
        {
            newPos = new Vector3(resultX + tempX, localPos.y, localPos.z);
        }
        else if (CheckDirValid(rightDir.z))
        {
            newPos = new Vector3(localPos.x, localPos.y, resultX + tempX);
        }

        transform.localPosition = newPos;
        
        RaycastHit rayHit = new RaycastHit();
        float sign = 0f;
        if (tempX < 0f)
            sign = -1f;
        else if (tempX > 0f)
            sign = 1f;
        // tempX is in world-axis sign; the sweep and the side limit are along rightDir.
        if (rightDir.x == -1f || rightDir.z == -1f)
            sign = -sign;
        
        // If a sweep of 0.1 toward the side of travel hits something, the move is undone and side
        // movement stops until the next gyro input. The offset is pinned to ±limitSideDistance.
        if (rigidbody != null &&
            rigidbody.SweepTest(rightDir * sign, out rayHit, 0.1f))
        {
            isDoSideMove = false;

            transform.localPosition = localPos;

            if (sign > 0f)
            {
                curSidePosX = limitSideDistance;
            }
            else if (sign < 0f)
            {
                curSidePosX = -limitSideDistance;
            }

            return;
        }
    }

    /// <summary>
    /// Tests the hit collider's bounds against the last road's fence colliders on the side given by
    /// the sign of sideSpeed. Zero, a null array or no overlap returns false, and null entries are
    /// skipped.
    /// </summary>
    bool CheckFenceCollision(float sideSpeed)
    {
        Collider[] colLeftFence = scriptLastEnterRoad.colLeftFence;
        Collider[] colRightFence = scriptLastEnterRoad.colRightFence;

        if (sideSpeed > 0f) //right
        {
            if (colRightFence == null)
            { return false; }
            
            for (int idx = 0; idx < colRightFence.Length; ++idx)
            {
                if (colRightFence[idx] == null)
                { continue; }

                if (hitCollider.bounds.Intersects(colRightFence[idx].bounds))
                {
                    return true;
                }
            }
        }
        else if (sideSpeed < 0f) //left
        {
            if (colLeftFence == null)
            { return false; }

            for (int idx = 0; idx < colLeftFence.Length; ++idx)
            {
                if (colLeftFence[idx] == null)
                { continue; }

                if (hitCollider.bounds.Intersects(colLeftFence[idx].bounds))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Ignored while invincible. Each of the four listed types kills and marks the player as
    /// standing on a barricade, which blocks Jump and Roll until the exit event. Other types return
    /// before the flag is set.
    /// </summary>
    void OnBarricadeEnter(Barricade.BARRICADE_TYPE barricadeType)
    {
        if (isInvincible)
        { return; }

        switch (barricadeType)
        {
            case Barricade.BARRICADE_TYPE.DOWN_LEFT:
                Die(DIE_TYPE.BARRICADE);
                break;
            case Barricade.BARRICADE_TYPE.DOWN_RIGHT:
                Die(DIE_TYPE.BARRICADE);
                break;
            case Barricade.BARRICADE_TYPE.UP_HORIZONTAL:
                Die(DIE_TYPE.BARRICADE);
                break;
            case Barricade.BARRICADE_TYPE.DOWN_HORIZONTAL:
                Die(DIE_TYPE.BARRICADE);
                break;
            default:
                return;
        }

        isStandingOnBarricade = true;
    }

    /// <summary>
    /// Clears the flag for any barricade type.
    /// </summary>
    void OnBarricadeExit(Barricade.BARRICADE_TYPE barricadeType)
    {
        isStandingOnBarricade = false;
    }

    /// <summary>
    /// Gold is multiplied by 1 plus the coin stat, while skill gold is not. With a stat of 2, a
    /// gold coin adds 3 to getGoldSum and 1 to skillGoldCount. Both events fire for every coin type
    /// and carry running totals, not the amount just added.
    /// </summary>
    void OnCoinEnter(Coin.COIN_TYPE coinType, Collider col)
    {
        int coinStat = Singleton<PlayerManager>.Instance.GetStatCoin();
        int totalCoinStat = 1 + coinStat;

        if (coinType == Coin.COIN_TYPE.GOLD)
        {
            int coinValue = 1;
            getGoldSum += coinValue * totalCoinStat;
            skillGoldCount += coinValue;
        }
        else if (coinType == Coin.COIN_TYPE.CHEST)
        {
            int coinValue = Define.CHEST_GOLD_COUNT;
            getGoldSum += coinValue * totalCoinStat;
            skillGoldCount += coinValue;
        }

        if (onPlayerGetGold != null)
            onPlayerGetGold(coinType, getGoldSum);
        if (onPlayerGetSkillGold != null)
            onPlayerGetSkillGold(skillGoldCount);
    }

    /// <summary>
    /// Touching a road ends the MaxValue jump cooldown, so Update switches back to running on the
    /// next frame.
    /// </summary>
    void OnRoadEnter(Road.ROAD_TYPE roadType, Collider col)
    {
        if (state == STATE.JUMP ||
            state == STATE.FORCE_STOP)
        {
            SetActionEnd();
        }
    }

    /// <summary>
    /// Any enemy bullet kills unless the player is invincible.
    /// </summary>
    void OnEnemyBulletEnter(EnemyBullet scriptBullet, Collider col)
    {
        if (isInvincible)
        { return; }

        Die(DIE_TYPE.MONSTER_BULLET);
    }

    void OnUseGoldSkill()
    {
        skillGoldCount = 0;
    }
}
