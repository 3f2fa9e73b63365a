/*
 * Builds an endless runner track from road pieces, barricades and coins, and recycles them through
 * per-stage pools instead of destroying them. OnInitGame fills the pools, then InitMap clears the
 * map, lays a straight starting run and adds random roads after it. As the player's distance
 * grows, OnChangedDistance updates the stage, raises the time scale at fixed distance steps, adds
 * one road at a time and returns passed roads to the pools. Each new road is placed at the
 * previous road's next position and turned by an accumulated yaw. It may then get a barricade or
 * coins keyed by its sequence number, so RemoveRoad can find and clear them together.
 * roadSequence, scriptLastCreatedRoad and the created/removed dictionaries are shared by all these
 * steps, so placement depends on roads being created strictly one after another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Exposes itself through the static instance and reacts only to static Player and GameController
/// events subscribed in Start.
/// </summary>
public class MapManager : MonoBehaviour
{
	#region Test

	/// <summary>
	/// When true, Start builds the map at once, OnChangedDistance leaves stageNum as set in the
	/// inspector, and OnStartGame keeps the inspector rates instead of the mode table's.
	/// </summary>
	public bool isTestMode = false; // 설정값은 public으로, 나머지 런타임에 쓰이고 외부에노출되면 안되는건 private으로 변경

	#endregion Test

	/// <summary>
	/// Picks both the prefab and the pool key in CreateRoad and CreateBarricade, so changing it
	/// mid-run switches the look of every road created afterwards.
	/// </summary>
	public int stageNum = 1;
	#region 맵 전체 구조 관련 파라미터
	/// <summary>
	/// Max number of road in current scene
	/// </summary>
	public int maxRoadCount;

	/// <summary>
	/// 다음 로드를 생성하게 만드는 플레이어와 생성 기준 도로간 거리
	/// </summary>
	public float roadCreateDistance;
	/// <summary>
	/// 마지막으로 도로 생성할 때의 플레이어 위치
	/// </summary>
	private float lastRoadCreatedDistance = 0f;


	/// <summary>
	/// Number of road in begining of game
	/// </summary>
	public int firstCreatedRoadCount;

	/// <summary>
	/// last created road obj
	/// </summary>
	private GameObject objLastCreatedRoad = null;

	/// <summary>
	/// Road object which is created just before
	/// </summary>
	private Road scriptLastCreatedRoad = null;

	/// <summary>
	/// current running road sequence in play
	/// </summary>
	public long roadSequence = 0L;

	/// <summary>
	/// Record last created corner type
	/// 
	/// The pupose of this is not genreating the road like below
	/// -
	/// -L  ->  vertical grid error
	///
	/// or 
	/// -   ->  vertical grid error
	///  L
	/// </summary>
	private Road.ROAD_TYPE lastCornerType = Road.ROAD_TYPE.NONE;

	/// <summary>
	/// Type of road created just before
	/// </summary>
	private Road.ROAD_TYPE lastCreatedRoadType = Road.ROAD_TYPE.NONE;

	/// <summary>
	/// Rotation of the last created road
	/// </summary>
	private Vector3 lastRoadRot = new Vector3(0f, 0f, 0f);

	/// <summary>
	/// 레벨 디자인
	/// </summary>
	private float lastTimeScaleChangedDistance = 0f;

	/// <summary>
	/// 타임스케일을 올리는 거리 간격
	/// </summary>
	public float timeScaleChange_DistanceTerm = 1000f;

	/// <summary>
	/// 한 번에 올리는 타임스케일 값
	/// </summary>
	public float timeScaleChange_TimeAdder = 0.1f;

	/// <summary>
	/// Parent of every active road; CreateRoad reparents pooled or new roads here.
	/// </summary>
	public Transform transCreatedRoad = null;

	/// <summary>
	/// Parent of inactive pooled roads, both precached and removed ones.
	/// </summary>
	public Transform transRemovedRoad = null;

	/// <summary>
	/// Parent of inactive pooled barricades.
	/// </summary>
	public Transform transRemovedBarricade = null;

	/// <summary>
	/// Set in Awake; if several MapManagers exist, the last one to wake is the one other code
	/// reaches.
	/// </summary>
	public static MapManager instance = null;

	/// <summary>
	/// Road type rates are read as consecutive bands over a roll of 1 to 99 in
	/// CalculateNextRoadType, so their sum decides how often no candidate is found.
	/// </summary>
	public ROAD_RATE roadApearRate = null;

	/// <summary>
	/// Empty, barricade and coin rates form consecutive bands over a roll of 1 to 99 in the
	/// road-set methods.
	/// </summary>
	public ROAD_COMPONENT_RATE roadComponentApearRate = null;

	/// <summary>
	/// Gold and chest rates form bands over a roll of 1 to 100 in CreateNextCoin; a roll above
	/// their sum places no coin.
	/// </summary>
	public COIN_RATE coin_rate = null;

	#endregion

	#region Removed Road Cached Dictionary

	/// <summary>
	/// Builds the pool key "stage_type" from the enum name, e.g. stage 2 and FRONT give "2_FRONT",
	/// so equal stage and type always map to the same pool list.
	/// </summary>
	public class REMOVED_ROAD_KEY
	{
		public int stage;
		public Road.ROAD_TYPE roadType;

		private string key = "";

		public REMOVED_ROAD_KEY( int stage, Road.ROAD_TYPE roadType)
		{
			this.stage = stage;
			this.roadType = roadType;

			key = stage.ToString() + "_" + roadType.ToString();
		}

		public string Key { get { return key; } }
	}

	#endregion Removed Road Cached Dictionary
	#region 생성한 도로 개수 관리
	/// <summary>
	/// 생성된 도로들, Key는 도로 시퀀스
	/// </summary>
	private Dictionary<long, GameObject> dicCreatedRoad = new Dictionary<long, GameObject>();

	/// <summary>
	/// The dictionary of Removed road (From createdRoad)
	/// </summary>
	private Dictionary<string, List<Road>> dicRemovedRoad = new Dictionary<string, List<Road>>();


	/// <summary>
	/// Queue of removing roads which must be removed later
	/// (for back road ground)
	/// </summary>
	private List<long> listRemoveWaitingRoad = new List<long>();

	/// <summary>
	/// 대기 목록이 이 개수 이상이면 지난 도로를 지움
	/// </summary>
	public int usedRoadRemoveCondition_usedRoadCount = 2;

	/// <summary>
	/// 지나간 도로 중 남겨둘 개수
	/// </summary>
	public int aliveUsedRoadCount = 1;

	#endregion

	#region Road Manager Consts
	/// <summary>
	/// Spacing of the straight starting run along z; with start index 10 and count 10 the roads sit
	/// at z = 60, 66, ... 114.
	/// </summary>
	public float ROAD_SIZE = 6f;
	#endregion

	#region Road instance dic
	/// <summary>
	/// First multiple of ROAD_SIZE used for the starting straight run in InitMap.
	/// </summary>
	public int firstFrontRoadStartIndex = 10;
	public int firstFrontRoadCount = 10;
	#endregion

	#region Barricade 관련
	/// <summary>
	/// 마지막으로 장애물을 생성한 도로의 시작 위치
	/// 다음 생성까지 텀을 계산하기 위해서
	/// </summary>
	private long barricadeCreatedRoadSequence = 1;

	/// <summary>
	/// 모서리를 만나고 몇번째 도로부터 장애물을 생성할 것인지
	/// </summary>
	public float barricadeTermFromCorner = 5f;

	/// <summary>
	/// Min road count for setting barricade
	/// </summary>
	public int barricadeTermMin = 3;

	/// <summary>
	/// Max road count for barricade term
	/// </summary>
	public int barricadeTermMax = 10;

	/// <summary>
	/// 생성된 장애물들로 만든 GameObject들로 관리하는 Dictionary
	/// 도로가 없어질 때 Barricade도 같이 없어지게 하려고 따로 관리
	/// </summary>
	private Dictionary<long, GameObject> dicCreatedBarricade = new Dictionary<long, GameObject>();

	/// <summary>
	/// The dictionary of Removed barricade (From createdBarricade)
	/// </summary>
	private Dictionary<string, List<Barricade>> dicRemovedBarricade = new Dictionary<string, List<Barricade>>();

	/// <summary>
	/// 마지막으로 생성된 장애물 타입
	/// </summary>
	private Barricade.BARRICADE_TYPE lastCreatedBarricadeType = Barricade.BARRICADE_TYPE.NONE;
	#endregion

	#region Coin 관련
	/// <summary>
	/// Sequence of the last road that went through CreateCoin; the spacing check compares it with
	/// roadSequence.
	/// </summary>
	private long coinCreatedSequence = 1;

	/// <summary>
	/// 마지막으로 생성된 동전 타입
	/// </summary>
	private Coin.COIN_TYPE lastCreatedCoinType = Coin.COIN_TYPE.NONE;

	/// <summary>
	/// Min road count for setting coin
	/// </summary>
	public int coinTermMin = 3;

	/// <summary>
	/// Max road count for setting coin
	/// </summary>
	public int coinTermMax = 10;

	/// <summary>
	/// 생성된 컨테이너들로 만든 Dictionary
	/// </summary>
	private Dictionary<long, List<GameObject>> dicCreatedCoin = new Dictionary<long, List<GameObject>>();
	#endregion

	#region EventContinueReady
	/// <summary>
	/// Raised at the end of OnContinueGame once the roads have been shifted, so listeners can
	/// resume on the moved track.
	/// </summary>
	public delegate void EventContinueReady();
	public static EventContinueReady onContinueReady = null;
	#endregion

	#region Unity Event Cycle
	/// <summary>
	/// Sets the singleton before any Start runs, so other components can use instance from their
	/// own Start.
	/// </summary>
	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// 이벤트 구독 부분은 OnInitGame밖으로 뺌
	/// </summary>
	void Start()
	{
		// Test mode builds the map straight away instead of waiting for GameController.onInitGame.
		if ( isTestMode )
			InitMap();

		// The events are static, so they outlive this object; the matching removals in OnDestroy
		// keep a destroyed manager from being called.
		Player.onChangedDistance += new Player.EventChangedDistance( OnChangedDistance );
		GameController.onInitGame += new GameController.EventOn( OnInitGame );
		GameController.onContinueGame += new GameController.EventOn( OnContinueGame );
		GameController.onStartGame += new GameController.EventOn( OnStartGame );

		Player.onResetPos += new Player.EventResetPos( OnPlayerResetPos );
	}

	void OnDestroy()
	{
		// Removal with a new delegate instance works because delegates with the same target and
		// method compare equal.
		Player.onChangedDistance -= new Player.EventChangedDistance( OnChangedDistance );
		GameController.onInitGame -= new GameController.EventOn( OnInitGame );
		GameController.onContinueGame -= new GameController.EventOn( OnContinueGame );
		GameController.onStartGame -= new GameController.EventOn( OnStartGame );

		Player.onResetPos -= new Player.EventResetPos( OnPlayerResetPos );
	}
	#endregion // Unity Event Cycle

	#region Game Event Method

	/// <summary>
	/// 도로와 장애물을 미리 캐싱하고 맵을 초기화함
	/// </summary>
	void OnInitGame()
	{
		// The pools must be filled before InitMap so that CreateRoad and CreateBarricade take
		// pooled objects instead of instantiating.
		DoPreCachRoad();
		DoPreCachBarricade();
		InitMap();
	}

	void DoPreCachRoad()
	{
		// Five pieces per road type for stages 1 to 3, up to 45 objects in total.
		int roadCount = 5;

		PreCachRoad(1, roadCount, Road.ROAD_TYPE.FRONT);
		PreCachRoad(1, roadCount, Road.ROAD_TYPE.CORNER_LEFT);
		PreCachRoad(1, roadCount, Road.ROAD_TYPE.CORNET_RIGHT);

		PreCachRoad(2, roadCount, Road.ROAD_TYPE.FRONT);
		PreCachRoad(2, roadCount, Road.ROAD_TYPE.CORNER_LEFT);
		PreCachRoad(2, roadCount, Road.ROAD_TYPE.CORNET_RIGHT);

		PreCachRoad(3, roadCount, Road.ROAD_TYPE.FRONT);
		PreCachRoad(3, roadCount, Road.ROAD_TYPE.CORNER_LEFT);
		PreCachRoad(3, roadCount, Road.ROAD_TYPE.CORNET_RIGHT);
	}

	void DoPreCachBarricade()
	{
		// Three pieces per barricade type for stages 1 to 3, up to 36 objects in total.
		int cacheCount = 3;

		PreCachBarricade(1, cacheCount, Barricade.BARRICADE_TYPE.DOWN_HORIZONTAL);
		PreCachBarricade(1, cacheCount, Barricade.BARRICADE_TYPE.DOWN_LEFT);
		PreCachBarricade(1, cacheCount, Barricade.BARRICADE_TYPE.DOWN_RIGHT);
		PreCachBarricade(1, cacheCount, Barricade.BARRICADE_TYPE.UP_HORIZONTAL);

		PreCachBarricade(2, cacheCount, Barricade.BARRICADE_TYPE.DOWN_HORIZONTAL);
		PreCachBarricade(2, cacheCount, Barricade.BARRICADE_TYPE.DOWN_LEFT);
		PreCachBarricade(2, cacheCount, Barricade.BARRICADE_TYPE.DOWN_RIGHT);
		PreCachBarricade(2, cacheCount, Barricade.BARRICADE_TYPE.UP_HORIZONTAL);

		PreCachBarricade(3, cacheCount, Barricade.BARRICADE_TYPE.DOWN_HORIZONTAL);
		PreCachBarricade(3, cacheCount, Barricade.BARRICADE_TYPE.DOWN_LEFT);
		PreCachBarricade(3, cacheCount, Barricade.BARRICADE_TYPE.DOWN_RIGHT);
		PreCachBarricade(3, cacheCount, Barricade.BARRICADE_TYPE.UP_HORIZONTAL);
	}

	void PreCachRoad(int stageNum, int roadCount, Road.ROAD_TYPE roadType)
	{
		// One key for the whole loop, since every piece made here goes to the same stage and type
		// pool.
		REMOVED_ROAD_KEY cached = new REMOVED_ROAD_KEY(stageNum, roadType);

		for ( int i = 0; i < roadCount; i++ )
		{
			// 도로 생성
			string roadPrefabName = Singleton<StageTable>.Instance.GetRoadPrefabName(stageNum, roadType);
			// An empty prefab name ends the loop at once, so a stage with no prefab for this type
			// gets no pool entries.
			if ( roadPrefabName == string.Empty )
				break;
			
			GameObject objRoad = (GameObject)Singleton<Manager.ResourceManager>.Instance.Instantiate(Manager.ResourceType.Type.GameObject_Road, roadPrefabName );
			objRoad.transform.parent = transRemovedRoad;
			objRoad.name = "Precached_" + stageNum.ToString() + "_" + objRoad.name;
			// Kept inactive under transRemovedRoad until CreateRoad takes it from the pool.
			objRoad.SetActive(false);
			
			Road curRoad = objRoad.GetComponent<Road>();
			// The road keeps its own stage so RemoveRoad returns it to this pool even after
			// stageNum has changed.
			curRoad.stageNum = stageNum;

			// objRoad 를 dicRemovedRoad 에도 넣어둔다.
			// CreateRoad가 시작되면 바로밑에 Next road를 배치하기때문에 pool에는 지금 미리넣어둔다. 
			List<Road> listRemovedRoad = null;
			// First piece for a key creates the list; later pieces append to the same list.
			if ( !dicRemovedRoad.ContainsKey( cached.Key ) )
			{
				listRemovedRoad = new List<Road>();
				listRemovedRoad.Add(curRoad);
				dicRemovedRoad.Add( cached.Key, listRemovedRoad );
			}
			else
			{
				listRemovedRoad = dicRemovedRoad[cached.Key];
				listRemovedRoad.Add(curRoad);

				dicRemovedRoad[cached.Key] = listRemovedRoad;
			}
		}
	}

	void PreCachBarricade(int stageNum, int barricadeCount, Barricade.BARRICADE_TYPE barricadeType)
	{
		// Same pooling as PreCachRoad, but for barricades under transRemovedBarricade.
		REMOVED_BARRICADE_KEY cached = new REMOVED_BARRICADE_KEY(stageNum, barricadeType);

		for ( int i = 0; i < barricadeCount; i++ )
		{
			string barricadePrefabName = Singleton<StageTable>.Instance.GetBarricadePrefabName(stageNum, barricadeType);
			if ( barricadePrefabName == string.Empty )
				break;
			
			GameObject objBarricade = (GameObject)Singleton<Manager.ResourceManager>.Instance.Instantiate(Manager.ResourceType.Type.GameObject_Barricade, barricadePrefabName );
			objBarricade.transform.parent = transRemovedBarricade;
			objBarricade.name = "Precached_" + stageNum.ToString() + "_" + objBarricade.name;
			// Stays inactive until CreateBarricade takes it from the pool.
			objBarricade.SetActive(false);
			
			Barricade curBarricade = objBarricade.GetComponent<Barricade>();
			// The stored stage lets RemoveBarricade return the piece to the pool it came from.
			curBarricade.stageNum = stageNum;
			
			List<Barricade> listRemovedBarricade = null;
			if ( !dicRemovedBarricade.ContainsKey( cached.Key ) )
			{
				listRemovedBarricade = new List<Barricade>();
				listRemovedBarricade.Add(curBarricade);
				dicRemovedBarricade.Add( cached.Key, listRemovedBarricade );
			}
			else
			{
				listRemovedBarricade = dicRemovedBarricade[cached.Key];
				listRemovedBarricade.Add(curBarricade);
				
				dicRemovedBarricade[cached.Key] = listRemovedBarricade;
			}
		}
	}

	/// <summary>
	/// GameMode에 따른 맵 변경
	/// </summary>
	void OnStartGame()
	{
		// Outside test mode, the road and component rates come from the mode table for the current
		// game mode.
		if ( !isTestMode )
			InitMode();
	}

	/// <summary>
	/// 이어하기 - 사망 원인에 따라 도로 위치를 다시 맞춤
	/// </summary>
	void OnContinueGame()
	{
		// With no entered road, or a road of type NONE, nothing moves and onContinueReady is not
		// raised.
		if ( Player.scriptLastEnterRoad == null )
			return;
		
		Road lastEnterRoad = Player.scriptLastEnterRoad;
		
		Road.ROAD_TYPE roadType = Road.ROAD_TYPE.NONE;
		roadType = lastEnterRoad.GetRoadType();
		if ( roadType == Road.ROAD_TYPE.NONE )
			return;

		long seq = lastEnterRoad.GetSequence();

		if ( GameController.lastDieType == Player.DIE_TYPE.BARRICADE )
		{
			// Every created road is shifted by the negative of the last entered road's world
			// position. For example, a road at (12, 0, 30) moves all roads by (-12, 0, -30), and
			// the roads keep their spacing.
			Vector3 moveVector = -lastEnterRoad.transform.position;

			foreach ( GameObject objCurRoad in dicCreatedRoad.Values )
			{
				Road curRoad = objCurRoad.GetComponent<Road>();
				if ( curRoad == null )
					continue;
				
				objCurRoad.transform.localPosition += moveVector;
			}
			
			// The barricade on the road where the player died is hidden and forgotten, so the
			// player does not hit it again on continue.
			if ( dicCreatedBarricade.ContainsKey(seq) )
			{
				dicCreatedBarricade[seq].SetActive(false);
				dicCreatedBarricade.Remove(seq);
			}
		}

		else if ( GameController.lastDieType == Player.DIE_TYPE.MONSTER_BULLET )
		{
			// A death by monster bullet uses the same shift as a barricade death but leaves
			// barricades in place.
			Vector3 moveVector = -lastEnterRoad.transform.position;
			
			foreach ( GameObject objCurRoad in dicCreatedRoad.Values )
			{
				Road curRoad = objCurRoad.GetComponent<Road>();
				if ( curRoad == null )
					continue;
				
				objCurRoad.transform.localPosition += moveVector;
			}
		}

		else if ( GameController.lastDieType == Player.DIE_TYPE.FALL )
		{
			// After a fall the player is put back one road ahead, on the road with sequence seq +
			// 1.
			int resetLength = 1;

			long nextRoadSeq = lastEnterRoad.GetSequence() + resetLength;
			Road nextRoad = null;
			if ( dicCreatedRoad.ContainsKey(nextRoadSeq) )
			{
				// Any failure to read the Road component leaves nextRoad null, and then no roads
				// move.
				try
				{
					nextRoad = dicCreatedRoad[nextRoadSeq].GetComponent<Road>();
				}
				catch
				{}
			}

			if ( nextRoad != null )
			{
				Vector3 moveVector = -nextRoad.transform.position;
				// Y is zeroed so the roads keep their height and only move horizontally.
				moveVector = new Vector3(moveVector.x, 0, moveVector.z);
				Vector3 dirVector = Vector3.zero;
				
				if ( roadType == Road.ROAD_TYPE.FRONT )
				{
					dirVector = Player.rightDir;
				}
				else if ( roadType == Road.ROAD_TYPE.CORNER_LEFT )
				{
					dirVector = Player.lookDir;
				}
				else if ( roadType == Road.ROAD_TYPE.CORNET_RIGHT )
				{
					dirVector = -Player.lookDir;
				}
				
				foreach ( GameObject objCurRoad in dicCreatedRoad.Values )
				{
					Road curRoad = objCurRoad.GetComponent<Road>();
					if ( curRoad == null )
						continue;
					
					// This branch shifts world positions, while the other branches shift local
					// positions.
					objCurRoad.transform.position += moveVector;
				}
			}

			// Clears the barricade on the road the player is put back on.
			if ( dicCreatedBarricade.ContainsKey(seq + resetLength) )
			{
				dicCreatedBarricade[seq + resetLength].SetActive(false);
				dicCreatedBarricade.Remove(seq + resetLength);
			}
		}

		if ( onContinueReady != null )
			onContinueReady();
	}

	#endregion Game Event Method

	#region Map Control Method
	/// <summary>
	/// 삭제 대기 목록에 도로 시퀀스를 추가
	/// </summary>
	public void AddRemoveWaitList(long seq)
	{
		// Each sequence is queued at most once, so OnChangedDistance never counts a road twice.
		if ( listRemoveWaitingRoad.Contains(seq) )
			return;
		
		listRemoveWaitingRoad.Add(seq);
	}

	/// <summary>
	/// 플레이어의 이동 거리가 바뀔 때마다 호출
	/// </summary>
	void OnChangedDistance(float preDistance, float curDistance)
	{
		// The stage follows the distance travelled, so roads created later use that stage's
		// prefabs and pools.
		if ( !isTestMode )
			stageNum = Singleton<StageTable>.Instance.GetStageNum(curDistance);

		// With a term of 1000 and an addition of 0.1, reaching a distance of 1000.5 sets the mark
		// to 1000.5 and raises the time scale by 0.1. The next raise comes after 2000.5.
		if ( curDistance > this.lastTimeScaleChangedDistance + timeScaleChange_DistanceTerm )
		{
			this.lastTimeScaleChangedDistance = curDistance;
			GameController.SetTimeScale(Time.timeScale + timeScaleChange_TimeAdder);

			Debug.Log("Increase TimeScale : " + Time.timeScale);
		}

		// At most one road is made per call, even when the player has moved several
		// roadCreateDistance steps at once.
		if ( this.lastRoadCreatedDistance + this.roadCreateDistance <= curDistance )
		{
			this.lastRoadCreatedDistance = curDistance;
			CreateNextRoadSet(preDistance, curDistance);
		}

		if ( this.listRemoveWaitingRoad.Count >= this.usedRoadRemoveCondition_usedRoadCount )
		{
			// 갯수 조건을 충족하였을 경우, 과거에 생성한 도로를 지웁니다.
			for ( int removeIndex = listRemoveWaitingRoad.Count - aliveUsedRoadCount - 1; removeIndex >= 0; removeIndex-- )
			{
				long roadSeq = listRemoveWaitingRoad[removeIndex];
				RemoveRoad(roadSeq);
			}
		}
	}
	#endregion
	#region MAP CREATED
	/// <summary>
	/// Clean all road and create init road
	/// </summary>
	public void InitMap()
	{
		// 생성된 도로 갯수 초기화
		this.roadSequence = 0;
		// Set to 1, not 0, so the spacing checks for barricades and coins count from the first
		// road.
		this.barricadeCreatedRoadSequence = 1;
		this.coinCreatedSequence = 1;

		// The keys are copied because RemoveRoad removes entries from dicCreatedRoad while this
		// loop runs.
		List<long> createdRoadSeqs = new List<long>(dicCreatedRoad.Keys);
		foreach ( long roadSeqIndex in createdRoadSeqs )
		{
			if ( !dicCreatedRoad.ContainsKey(roadSeqIndex) )
				continue;
			
			if ( dicCreatedRoad[roadSeqIndex] == null )
				continue;
			
			RemoveRoad(roadSeqIndex);
		}

		// Clearing drops any null entries that the loop skipped.
		dicCreatedRoad.Clear();
		listRemoveWaitingRoad.Clear();

		// The new map starts at distance 0, heading forward, with no road before it.
		this.lastRoadCreatedDistance = 0f;
		this.lastTimeScaleChangedDistance = 0f;
		this.lastRoadRot = Vector3.zero;
		this.scriptLastCreatedRoad = null;
		this.lastCreatedRoadType = Road.ROAD_TYPE.NONE;
		this.lastCornerType = Road.ROAD_TYPE.NONE;

		// Road Instance set
		for ( int i = this.firstFrontRoadStartIndex; i < this.firstFrontRoadStartIndex + this.firstFrontRoadCount; i++ )
		{
			// scriptLastCreatedRoad is still null here, so CalculateRoadRot adds no turn and the
			// whole starting run faces forward.
			CreateRoad(Road.ROAD_TYPE.FRONT, new Vector3(0, 0, i * ROAD_SIZE));
		}

		// The random part continues from the last straight piece, using its next-road position.
		CreateFirstRoadSet(firstCreatedRoadCount);
	}

	void InitMode()
	{
		var modeTable = Singleton<ModeTable>.Instance;
		// The mode is looked up by the int value of the static game mode; when no entry exists,
		// the current rates are kept.
		var mode = modeTable.GetModeData((int)GameController.staticGameMode);
		
		if(mode == null)
			return;

		this.roadApearRate.frontRoadRate = mode.roadTypeRate.front;
		this.roadApearRate.leftRoadRate = mode.roadTypeRate.corner_left;
		this.roadApearRate.rightRoadRate = mode.roadTypeRate.corner_right;
		
		this.roadComponentApearRate.emptyRoad = mode.roadComponentRate.emptyRoad;
		this.roadComponentApearRate.barricade = mode.roadComponentRate.barricade;
		this.roadComponentApearRate.coin = mode.roadComponentRate.coin;
	}

	/// <summary>
	/// Call when road doesn't exist in player's location sight
	/// </summary>
	/// <param name="roadSeq">Road seq.</param>
	void RemoveRoad(long roadSeq)
	{
		// Unknown sequences are logged and ignored, so a double removal changes nothing.
		if ( !dicCreatedRoad.ContainsKey(roadSeq) )
		{
			Debug.LogError("Remove Road failed : " + roadSeq);
			return;
		}
		
		GameObject objRoad = dicCreatedRoad[roadSeq];
		// A null entry is left in the dictionary, and its coins and barricade are not touched.
		if ( objRoad == null )
			return;
		
		// Record removed road to queue for rebuild road
		dicCreatedRoad.Remove(roadSeq);
		// Dropping it from the wait list keeps OnChangedDistance from asking for this road again.
		listRemoveWaitingRoad.Remove(roadSeq);




		// Road is needless, but record removed road to queue for rebuild road
		objRoad.transform.parent = transRemovedRoad;
		objRoad.SetActive(false);

		Road curRoad = objRoad.GetComponent<Road>();
		List<Road> listRemovedRoad = null;
		// The key uses the road's own stored stage, not the current stageNum, so the road goes
		// back to the pool it was built for.
		REMOVED_ROAD_KEY cachedRoad = new REMOVED_ROAD_KEY(curRoad.stageNum, curRoad.GetRoadType());

		DebugEx.LogError("RemoveRoad - stage : " + curRoad.stageNum + ", seq : " + curRoad.GetSequence() + ", type : " + curRoad.GetRoadType() , false);

		// Appends to the pool list for this stage and type, creating the list on first use.
		if ( !dicRemovedRoad.ContainsKey( cachedRoad.Key ) )
		{
			listRemovedRoad = new List<Road>();
			listRemovedRoad.Add(curRoad);
			dicRemovedRoad.Add( cachedRoad.Key, listRemovedRoad );
		}
		else
		{
			listRemovedRoad = dicRemovedRoad[cachedRoad.Key];
			listRemovedRoad.Add(curRoad);
			
			dicRemovedRoad[cachedRoad.Key] = listRemovedRoad;
		}



		// Reset Road obj
		curRoad.ResetState();

		DebugEx.LogError("Request Remove Coin - seq : " + roadSeq, false);
		// Coins are destroyed, not pooled; their list is removed first, so a second removal finds
		// nothing.
		if ( dicCreatedCoin.ContainsKey(roadSeq) )
		{
			List<GameObject> coins = dicCreatedCoin[roadSeq];

			dicCreatedCoin.Remove(roadSeq);
			// Delete Coin objs
			for (int i = 0; i < coins.Count; i++)
			{
				if ( coins[i] == null )
					continue;
				
				Destroy(coins[i]);
			}
		}

		// Delete Barricade objs
		RemoveBarricade(roadSeq);
	}

	/// <summary>
	/// Barricade 삭제
	/// </summary>
	void RemoveBarricade(long roadSeq)
	{
		// Nothing happens when the road had no barricade; a null entry is dropped without being
		// pooled.
		if ( dicCreatedBarricade.ContainsKey(roadSeq) )
		{
			GameObject objBarricade = dicCreatedBarricade[roadSeq];
			
			// Barricade is needless, but record removed barricade to queue for rebuild
			if ( objBarricade != null )
			{
				objBarricade.transform.parent = transRemovedBarricade;
				objBarricade.SetActive(false);

				Barricade curBarricade = objBarricade.GetComponent<Barricade>();
				// The barricade's stored stage picks the pool, as for roads.
				REMOVED_BARRICADE_KEY cachedBarricade = new REMOVED_BARRICADE_KEY(curBarricade.stageNum, curBarricade.GetBarricadeType());
				List<Barricade> listRemovedBarricade = null;
				if ( !dicRemovedBarricade.ContainsKey( cachedBarricade.Key ) )
				{
					listRemovedBarricade = new List<Barricade>();
				}
				else
				{
					listRemovedBarricade = dicRemovedBarricade[cachedBarricade.Key];
				}
				listRemovedBarricade.Add(curBarricade);
				dicRemovedBarricade[cachedBarricade.Key] = listRemovedBarricade;
			}
		
			dicCreatedBarricade.Remove(roadSeq);
		}
	}
	/// <summary>
	/// Create road
	/// </summary>
	/// <param name="roadType">Type of road</param>
	void CreateRoad(Road.ROAD_TYPE roadType, Vector3 pos)
	{
		// Takes a pooled road for the current stage and type or instantiates one, then places,
		// turns, names and registers it as the new last road.
		GameObject objRoad = null;

		// 1. dicRemovedRoad 에 저장된 도로가 있으면 갖고온다.
		// 없으면 새로 만든다.
		REMOVED_ROAD_KEY cachedRoad = new REMOVED_ROAD_KEY(stageNum, roadType);
		Road removedRoad = null;
		if ( dicRemovedRoad.ContainsKey(cachedRoad.Key) )
		{
			List<Road> removedRoadList = dicRemovedRoad[cachedRoad.Key];
			try
			{
				// An empty pool list throws on index 0. The exception is swallowed, removedRoad
				// stays null, and a new road is instantiated instead.
				removedRoad = removedRoadList[0];
				removedRoadList.RemoveAt(0);
			}
			catch
			{}
		}

		string roadPrefabName = Singleton<StageTable>.Instance.GetRoadPrefabName(stageNum, roadType);
		// Unity's null check also catches a pooled road whose GameObject has been destroyed.
		if ( removedRoad != null && removedRoad.gameObject != null )
		{
			DebugEx.LogError("create road from dicRemovedRoad - StageNum : " + stageNum + ", roadType : " + roadType, false);
			objRoad = removedRoad.gameObject;
		}
		else
		{
			DebugEx.LogError("no road in dicRemovedRoad - StageNum : " + stageNum + ", roadType : " + roadType, false);

			// 1. 도로를 대체할 수 있는 오브젝트를 만든다.
			if (roadPrefabName == string.Empty)
				return;

			objRoad = (GameObject)Singleton<Manager.ResourceManager>.Instance.Instantiate(Manager.ResourceType.Type.GameObject_Road, roadPrefabName );
		}
		
		if ( objRoad == null )
			return;
		
		// Incremented only after an object was obtained, so sequences have no gaps and the first
		// road after InitMap is 1.
		roadSequence++;


		// Create new Road
		objRoad.transform.parent = transCreatedRoad;
		
		objRoad.transform.position = pos;
		// CalculateRoadRot reads the previous last road, so it must run before
		// scriptLastCreatedRoad is replaced below.
		Quaternion rotation = Quaternion.Euler(CalculateRoadRot());
		objRoad.transform.localRotation = rotation;

		objRoad.SetActive(true);
		

		// The name is taken from the loaded prefab, since a pooled object's name still carries its
		// old prefix and sequence.
		GameObject tempPrefab = (GameObject)Singleton<Manager.ResourceManager>.Instance.LoadPrefab(Manager.ResourceType.Type.GameObject_Road, roadPrefabName );
		objRoad.name = 
			stageNum + "_" + 
			tempPrefab.name + "_" +
			roadSequence;

		// Add throws on a duplicate key; InitMap clears the dictionary at the same time it resets
		// roadSequence to 0.
		dicCreatedRoad.Add( roadSequence, objRoad );
		
		
		// Save current Road component
		objLastCreatedRoad = objRoad;
		scriptLastCreatedRoad = objRoad.GetComponent<Road>();
		// The road stores its sequence, which OnContinueGame and the remove wait list later use as
		// the dictionary key.
		scriptLastCreatedRoad.SetSequence(roadSequence);
		scriptLastCreatedRoad.stageNum = stageNum;
		scriptLastCreatedRoad.isEntered = false;
		
		DebugEx.Log("Create Road Success!", false);
		if ( scriptLastCreatedRoad != null )
		{
			DebugEx.LogError(
				"type : " + scriptLastCreatedRoad.GetType() + 
				", name : " + objRoad.name + 
				", rot : " + objRoad.transform.localEulerAngles,
				false);
		}
	}

	/// <summary>
	/// Create next road
	/// </summary>
	void CreateNextRoadSet(float playerPreDistance, float playerCurDistance)
	{
		// The check uses greater-than, so with a maxRoadCount of 20 a 21st road can still be
		// added, but no road is added once 21 exist.
		if ( dicCreatedRoad.Count > maxRoadCount )
			return;

		// A new time-seeded generator is made for each call.
		System.Random random = new System.Random();

		Road.ROAD_TYPE nextRoad = Road.ROAD_TYPE.NONE;

		// NONE comes back when there is no last road or the roll fell outside every rate band; no
		// road is created then.
		nextRoad = CalculateNextRoadType(random);

		Vector3 nextRoadPos = Vector3.zero;

		// The position comes from the last road, so nothing is created until at least one road
		// exists.
		if ( GetNextRoadRelativePosition(out nextRoadPos) )
		{
			if ( nextRoad != Road.ROAD_TYPE.NONE )
			{
				// Remembering the corner lets CalculateNextRoadType refuse the same corner twice
				// in a row.
				if ( nextRoad == Road.ROAD_TYPE.CORNER_LEFT )
				{
					lastCornerType = Road.ROAD_TYPE.CORNER_LEFT;
				}
				else if ( nextRoad == Road.ROAD_TYPE.CORNET_RIGHT )
				{
					lastCornerType = Road.ROAD_TYPE.CORNET_RIGHT;
				}
				
				CreateRoad(nextRoad, nextRoadPos);
				// Updated before the barricade step, so CreateNextBarricade sees the road that was
				// just created.
				lastCreatedRoadType = nextRoad;


				// Arrange barricade & coin
				int roadComponentType = random.Next(1, 100);
				// random.Next(1, 100) returns 1 to 99. With rates of 50, 30 and 20, rolls 1–50
				// leave the road empty, 51–80 try a barricade and 81–99 try coins.
				if ( 1 <= roadComponentType && roadComponentType <= roadComponentApearRate.emptyRoad )
				{

				}
				else if ( roadComponentApearRate.emptyRoad < roadComponentType && roadComponentType <= roadComponentApearRate.emptyRoad + roadComponentApearRate.barricade )
				{
					// Create next barricade
					CreateNextBarricade(this.objLastCreatedRoad.transform, nextRoad);
				}
				else if ( roadComponentApearRate.emptyRoad + roadComponentApearRate.barricade < roadComponentType && roadComponentType <= roadComponentApearRate.emptyRoad + roadComponentApearRate.barricade + roadComponentApearRate.coin )
				{
					// Create next coin
					CreateNextCoin(this.scriptLastCreatedRoad, nextRoad);
				}

				DebugEx.Log("Create Next RoadSet Success!", false);
			}
		}
	}
		
	/// <summary>
	/// Create first roads for gameplay
	/// </summary>
	void CreateFirstRoadSet(int count)
	{
		System.Random random = new System.Random();
		
		for ( int index = 0; index < count; index++ )
		{
			// Once the cap is passed, the remaining rounds are skipped.
			if ( dicCreatedRoad.Count > maxRoadCount )
				return;
			
			Road.ROAD_TYPE nextRoad = Road.ROAD_TYPE.NONE;
			
			nextRoad = CalculateNextRoadType(random);
			
			Vector3 nextRoadPos = Vector3.zero;
			
			// Without a last road, every round does nothing.
			if ( GetNextRoadRelativePosition(out nextRoadPos) )
			{
				if ( nextRoad != Road.ROAD_TYPE.NONE )
				{
					if ( nextRoad == Road.ROAD_TYPE.CORNER_LEFT )
					{
						lastCornerType = Road.ROAD_TYPE.CORNER_LEFT;
					}
					else if ( nextRoad == Road.ROAD_TYPE.CORNET_RIGHT )
					{
						lastCornerType = Road.ROAD_TYPE.CORNET_RIGHT;
					}
					
					CreateRoad(nextRoad, nextRoadPos);
					lastCreatedRoadType = nextRoad;
					
					
					// Arrange barricade & coin
					int roadComponentType = random.Next(1, 100);
					if ( 1 <= roadComponentType && roadComponentType <= roadComponentApearRate.emptyRoad )
					{
						
					}
					else if ( roadComponentApearRate.emptyRoad < roadComponentType && roadComponentType <= roadComponentApearRate.emptyRoad + roadComponentApearRate.barricade )
					{
						// Create next barricade
						CreateNextBarricade(this.objLastCreatedRoad.transform, nextRoad);
					}
					else if ( roadComponentApearRate.emptyRoad + roadComponentApearRate.barricade < roadComponentType && roadComponentType <= roadComponentApearRate.emptyRoad + roadComponentApearRate.barricade + roadComponentApearRate.coin )
					{
						// Create next coin
						CreateNextCoin(this.scriptLastCreatedRoad, nextRoad);
					}

					DebugEx.Log("Create Next RoadSet Success!", false);
				}
			}
		}
	}

	/// <summary>
	/// Create next barricade
	/// </summary>
	void CreateNextBarricade(Transform transParent, Road.ROAD_TYPE roadType)
	{
		// Barricades go only on straight roads.
		if (roadType != Road.ROAD_TYPE.FRONT)
			return;

		// 방금 펼친 도로가 모서리면 생성되지 않도록
		if (this.lastCreatedRoadType == Road.ROAD_TYPE.CORNER_LEFT || this.lastCreatedRoadType == Road.ROAD_TYPE.CORNET_RIGHT)
			return;

		// backNum 거리 이내에 모서리가 존재하면 생성되지 않음
		for (int backIndex = 1; backIndex <= this.barricadeTermFromCorner; backIndex++)
		{
			try
			{
				Road backRoad = this.dicCreatedRoad[this.roadSequence - backIndex].GetComponent<Road>();

				Road.ROAD_TYPE curRoadType = backRoad.GetRoadType();

				if (curRoadType == Road.ROAD_TYPE.CORNER_LEFT || curRoadType == Road.ROAD_TYPE.CORNET_RIGHT)
					return;
			}
			catch
			{
			}
		}

		// Integer Range excludes its maximum, so the +1 makes the term run from barricadeTermMin
		// to barricadeTermMax inclusive, e.g. 3 to 10.
		int nextBarricadeTerm = UnityEngine.Random.Range(this.barricadeTermMin, this.barricadeTermMax + 1);

		Barricade.BARRICADE_TYPE type = Barricade.BARRICADE_TYPE.NONE;
		// Range(1, 5) gives 1 to 4, which is cast to the barricade type.
		type = (Barricade.BARRICADE_TYPE)UnityEngine.Random.Range(1, 5);

		// The term is drawn again on each call. For example, a last barricade on road 12 with a
		// term of 5 allows one once roadSequence reaches 17.
		if (this.barricadeCreatedRoadSequence + nextBarricadeTerm <= this.roadSequence)
			this.CreateBarricade(type, transParent);
	}

	/// <summary>
	/// Create barricade
	/// </summary>
	void CreateBarricade(Barricade.BARRICADE_TYPE barricadeType, Transform transParent)
	{
		// Takes a pooled barricade for the current stage and type or instantiates one, then mounts
		// it on the road just created.
		GameObject objBarricade = null;

		REMOVED_BARRICADE_KEY cachedBarricade = new REMOVED_BARRICADE_KEY(stageNum, barricadeType);
		Barricade removedBarricade = null;
		if ( dicRemovedBarricade.ContainsKey(cachedBarricade.Key) )
		{
			List<Barricade> removedBarricadeList = dicRemovedBarricade[cachedBarricade.Key];
			try
			{
				// An empty pool list throws; the exception is swallowed and a new barricade is
				// instantiated.
				removedBarricade = removedBarricadeList[0];
				removedBarricadeList.RemoveAt(0);
			}
			catch
			{}
		}

		string barricadePrefabName = Singleton<StageTable>.Instance.GetBarricadePrefabName( stageNum, barricadeType );
		if ( removedBarricade != null && removedBarricade.gameObject != null )
		{
			DebugEx.LogError("create barricade from dicRemovedBarricade - StageNum : " + stageNum + ", barricadeType : " + barricadeType, false);
			objBarricade = removedBarricade.gameObject;
		}
		else
		{
			if ( barricadePrefabName == string.Empty )
				return;

			objBarricade = (GameObject)Singleton<Manager.ResourceManager>.Instance.Instantiate(Manager.ResourceType.Type.GameObject_Barricade, barricadePrefabName );
			
			if ( objBarricade == null )
				return;
		}

		// A pooled object may carry a stale transform, so scale, local position and rotation are
		// copied from the prefab each time.
		GameObject tempPrefab = (GameObject)Singleton<Manager.ResourceManager>.Instance.LoadPrefab(Manager.ResourceType.Type.GameObject_Barricade, barricadePrefabName );
		Vector3 objScale = tempPrefab.transform.localScale;
		Vector3 childLocalPos = tempPrefab.transform.localPosition;
		Quaternion localRot = tempPrefab.transform.localRotation;
		// The barricade is parented under the barricade anchor of the road just created, so it
		// moves with that road.
		objBarricade.transform.parent = this.scriptLastCreatedRoad.transBarricade;
		objBarricade.transform.localScale = objScale;
		objBarricade.transform.localPosition = childLocalPos;
		objBarricade.transform.localRotation = localRot;
		objBarricade.SetActive(true);
		objBarricade.name = 
			stageNum + "_" + 
				tempPrefab.name + "_" +
				roadSequence;


		// Keyed by the current road sequence so RemoveBarricade and OnContinueGame can find it;
		// Add throws if that road already has one.
		this.dicCreatedBarricade.Add(roadSequence, objBarricade);

		Barricade curBarricade = objBarricade.GetComponent<Barricade>();
		curBarricade.stageNum = stageNum;

		this.lastCreatedBarricadeType = barricadeType;
		// Marks this road as the latest barricade; CalculateNextRoadType then forces the next road
		// to be straight.
		barricadeCreatedRoadSequence = roadSequence;
	}

	/// <summary>
	/// Create next coin
	/// </summary>
	void CreateNextCoin(Road lastCreatedRoad, Road.ROAD_TYPE roadType)
	{
		// Coins go only on straight roads.
		if (roadType != Road.ROAD_TYPE.FRONT)
			return;
		
		int nextCoinTerm = UnityEngine.Random.Range(this.coinTermMin, this.coinTermMax + 1);
		
		Coin.COIN_TYPE type = Coin.COIN_TYPE.NONE;
		// Rolls 1 to 100. With gold 70 and chest 20, 1–70 gives gold, 71–90 gives a chest and
		// 91–100 leaves the type NONE.
		int randVal = UnityEngine.Random.Range(1, 101);
		if (1 <= randVal && randVal <= this.coin_rate.gold)
		{
			type = Coin.COIN_TYPE.GOLD;
		}
		else if (this.coin_rate.gold < randVal && randVal <= this.coin_rate.gold + this.coin_rate.chest)
		{
			type = Coin.COIN_TYPE.CHEST;
		}
		
		// Same spacing rule as barricades, but counted from the last road that went through
		// CreateCoin.
		if (this.coinCreatedSequence + nextCoinTerm <= this.roadSequence)
			this.CreateCoin(type, lastCreatedRoad);
	}

	/// <summary>
	/// Create coin
	/// </summary>
	void CreateCoin(Coin.COIN_TYPE coinType, Road lastCreatedRoad)
	{
		// A NONE type skips both branches, so the list stays empty.
		List<GameObject> coins = new List<GameObject>();
		
		if (coinType == Coin.COIN_TYPE.GOLD)
		{
			coins = Coin.CreateGold(lastCreatedRoad);
		}
		else if (coinType == Coin.COIN_TYPE.CHEST)
		{
			coins = Coin.CreateChest(lastCreatedRoad);
		}
		
		this.lastCreatedCoinType = coinType;
		// The sequence moves on even when no coins were made, so a NONE roll still delays the next
		// coin.
		this.coinCreatedSequence = roadSequence;
		
		if (coins != null && coins.Count > 0)
		{
			// Only non-empty lists are stored, keyed by the road so RemoveRoad can destroy them.
			this.dicCreatedCoin.Add(roadSequence, coins);

			DebugEx.LogError("Add Coin - seq : " + roadSequence, false);
		}
	}
	#endregion MAP SET

	#region Calculate Next Road

	/// <summary>
	/// Get road type of last created road
	/// </summary>
	/// <returns></returns>
	Road.ROAD_TYPE GetLastCreatedRoadType()
	{
		// NONE when no road has been created since InitMap.
		Road.ROAD_TYPE result = Road.ROAD_TYPE.NONE;
		
		if ( scriptLastCreatedRoad != null )
		{
			result = scriptLastCreatedRoad.GetRoadType();
		}
		
		return result;
	}
	
	/// <summary>
	/// Calculate next road position
	/// </summary>
	bool GetNextRoadRelativePosition(out Vector3 nextRoadPos )
	{
		// Returns false, with a zero position, when there is no previous road to attach to.
		nextRoadPos = Vector3.zero;
		
		if ( scriptLastCreatedRoad != null )
		{
			nextRoadPos = scriptLastCreatedRoad.GetNextRoadRelativePosition();
			DebugEx.LogError("nextRoadPos : " + nextRoadPos, false);
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Calculate next road's heading direction
	/// </summary>
	/// <returns></returns>
	Vector3 CalculateRoadRot()
	{
		// Adds the last road's turn to the running yaw. For example, a left corner gives -90, a
		// following right corner brings it back to 0, and four left corners give -360, which the
		// modulo turns into 0.
		Vector3 result = Vector3.zero;
		Road.ROAD_TYPE lastCreatedRoadType = Road.ROAD_TYPE.NONE;
		if ( scriptLastCreatedRoad != null )
		{
			lastCreatedRoadType = scriptLastCreatedRoad.GetRoadType();
			
			switch( lastCreatedRoadType )
			{
			case Road.ROAD_TYPE.CORNER_LEFT :
				result = new Vector3(0, -90, 0);
				break;
			case Road.ROAD_TYPE.CORNET_RIGHT :
				result = new Vector3(0, 90, 0);
				break;
			case Road.ROAD_TYPE.FRONT :
				result = new Vector3(0, 0, 0);
				break;
			}
		}
		
		lastRoadRot += result;
		// C# % keeps the sign of the left operand, so the yaw stays between -360 and 360 without
		// being forced positive.
		lastRoadRot = new Vector3( lastRoadRot.x % 360, lastRoadRot.y % 360, lastRoadRot.z % 360 );
		
		return lastRoadRot;
	}
	
	/// <summary>
	/// Calculate next road type
	/// </summary>
	/// <returns></returns>
	Road.ROAD_TYPE CalculateNextRoadType(System.Random random )
	{
		// Without a last road there is nothing to follow, and the caller creates no road.
		Road.ROAD_TYPE lastCreatedRoadType = GetLastCreatedRoadType();
		if ( lastCreatedRoadType == Road.ROAD_TYPE.NONE )
			return Road.ROAD_TYPE.NONE;
		
		List<Road.ROAD_TYPE> listNextRoadCandidate = new List<Road.ROAD_TYPE>();
		
		switch( lastCreatedRoadType )
		{
		// A corner is always followed by a straight road.
		case Road.ROAD_TYPE.CORNER_LEFT :
			listNextRoadCandidate.Add( Road.ROAD_TYPE.FRONT );
			break;
		case Road.ROAD_TYPE.CORNET_RIGHT :
			listNextRoadCandidate.Add( Road.ROAD_TYPE.FRONT );
			break;
		case Road.ROAD_TYPE.FRONT :
			float randomValue = 0;

			// Next(1, 100) gives 1 to 99, checked against the rates as consecutive bands.
			randomValue = random.Next(1, 100);

			// 0을 뽑을 경우 여러 도로가 모두 후보에 추가될 수 있으므로 1부터 시작
			if ( 1f <= randomValue && randomValue <= roadApearRate.frontRoadRate )
			{
				listNextRoadCandidate.Add(Road.ROAD_TYPE.FRONT);
			}
			// 직선 이어야 하는데 바리게이트 생성에 걸려있고, 바로 앞에 모서리가 생길 경우 장애물 생성이 가능한데 그렇게 되면 부딫일일이 생김
			else if ( this.roadSequence == barricadeCreatedRoadSequence )
			{
				listNextRoadCandidate.Add(Road.ROAD_TYPE.FRONT);
			}
			else if ( roadApearRate.frontRoadRate < randomValue && randomValue <= roadApearRate.frontRoadRate + roadApearRate.leftRoadRate )
			{
				// The same corner is not allowed twice in a row; the left band then falls back to
				// a straight road.
				if ( lastCornerType != Road.ROAD_TYPE.CORNER_LEFT )
				{
					listNextRoadCandidate.Add(Road.ROAD_TYPE.CORNER_LEFT);
				}
				else
				{
					listNextRoadCandidate.Add(Road.ROAD_TYPE.FRONT);
				}
			}
			else if ( roadApearRate.frontRoadRate + roadApearRate.leftRoadRate < randomValue && randomValue <= roadApearRate.frontRoadRate + roadApearRate.leftRoadRate + roadApearRate.rightRoadRate )
			{
				// Same rule for right corners.
				if ( lastCornerType != Road.ROAD_TYPE.CORNET_RIGHT )
				{
					listNextRoadCandidate.Add(Road.ROAD_TYPE.CORNET_RIGHT);
				}
				else
				{
					listNextRoadCandidate.Add(Road.ROAD_TYPE.FRONT);
				}
			}
			break;
		}
		
		Road.ROAD_TYPE nextRoadType = Road.ROAD_TYPE.NONE;
		
		// The list holds at most one entry. When it is empty because the roll was above every
		// band, Range(0, 0) returns 0, the index throws, the exception is swallowed and NONE is
		// returned.
		int randomIndex = UnityEngine.Random.Range(0, listNextRoadCandidate.Count);
		try
		{
			nextRoadType = listNextRoadCandidate[randomIndex];
		}
		catch
		{
		}

		return nextRoadType;
	}
	#endregion

	#region Main Character Event Handler
	/// <summary>
	/// called when player's position is changed
	/// </summary>
	/// <param name="movePos">Move vector.</param>
	public void MoveAllSubObj(Vector3 movePos )
	{
		// Move CreatedRoad objs
		foreach ( GameObject curRoadObj in dicCreatedRoad.Values )
		{
			// Shifts every active road in local space; barricades follow because they are parented
			// under their roads.
			curRoadObj.transform.localPosition = curRoadObj.transform.localPosition + movePos;
		}
	}

	void OnPlayerResetPos(Vector3 moveBackPos)
	{
		// Goes through the static instance, which is this object when only one MapManager exists.
		instance.MoveAllSubObj(moveBackPos);
	}

	#endregion Main Character Event Handler



	#region Removed Barricade Cached Dictionary
	/// <summary>
	/// Builds the barricade pool key "stage_type" from the enum name, like REMOVED_ROAD_KEY does
	/// for roads.
	/// </summary>
	public class REMOVED_BARRICADE_KEY
	{
		public int stage;
		public Barricade.BARRICADE_TYPE barricadeType;
		
		private string key = "";

		public REMOVED_BARRICADE_KEY( int stage, Barricade.BARRICADE_TYPE barricadeType)
		{
			this.stage = stage;
			this.barricadeType = barricadeType;
			
			key = stage.ToString() + "_" + barricadeType.ToString();
		}

		public string Key { get { return key; } }
	}
	#endregion Removed Road Cached Dictionary

	#region Map Component Rate

	[System.Serializable]
	public class ROAD_RATE
	{
		/// <summary>
		/// Percent bands checked in the order front, left, right.
		/// </summary>
		public float frontRoadRate = 0f;
		public float leftRoadRate = 0f;
		public float rightRoadRate = 0f;
	}

	[System.Serializable]
	public class ROAD_COMPONENT_RATE
	{
		/// <summary>
		/// Percent bands checked in the order empty, barricade, coin.
		/// </summary>
		public float emptyRoad = 0f;
		public float barricade = 0f;
		public float coin = 0f;
	}

	[System.Serializable]
	public class COIN_RATE
	{
		/// <summary>
		/// Percent bands checked in the order gold, then chest.
		/// </summary>
		public float gold = 0f;
		public float chest = 0f;
	}

	#endregion Map Component Rate
}
