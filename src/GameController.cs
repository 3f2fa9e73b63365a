/*
 * Runs a round as a static state machine. Entering the Ingame scene resets it to INIT, a start
 * request moves it to START and, after startPlayDelay, to PLAY, and a player death moves it to DIE
 * or DEFEAT. Each transition sets the static state before raising the matching static event, so
 * listeners already see the new state. Pausing sets Time.timeScale to 0 and resuming restores
 * curTimeScale; ads, the pause menu and application focus drive it.
 */
using UnityEngine;
using System.Collections;

using UI;
using Scene;

public class GameController : MonoBehaviour
{
	public delegate void EventOn();
	
	/// <summary>
	/// Deaths allowed before defeat: a dieCount of 1 opens the death popup, while 2 or more ends
	/// the run.
	/// </summary>
	const int limit_die = 1;
	
	public enum STATE
	{
		NONE,
		INIT,
		START,
		PLAY,
		DIE,
		DEFEAT
	}

	public static STATE	state = STATE.INIT;
	
	public float startPlayDelay;
	public static float staticStartPlayDelay;
	
	public bool isIgnoreOutFocusPause = true;
	private bool isPauseMenuOpen = false;
	
	public bool showStory;
	
	public static Player.DIE_TYPE lastDieType;
	
	public static EventOn onInitGame;
	public static EventOn onStartGame;
	public static EventOn onPlayGame;
	public static EventOn onDie;
	public static EventOn onContinueGame;
	public static EventOn onDefeat;
	
	public static Define.GAME_MODE staticGameMode = Define.GAME_MODE.CLASSIC;

	public static GameController instance;
	
	public Define.GAME_MODE gameMode = Define.GAME_MODE.CLASSIC;
	
   	public float curTimeScale = 1;
	
	/// <summary>
	/// Relies on Start having stored instance; called before that, instance is null and this
	/// throws.
	/// </summary>
	public static void RequestStartGame(Define.GAME_MODE mode)
	{
		staticGameMode = mode;
		
		instance.gameMode = staticGameMode;
		
		instance.DoStartGame();
	}
	
	public static void RequestRestartGame()
	{
		instance.DoStartGame();
	}

	private void Update()
	{	
	}

	private void Start()
	{		
		instance = this;
		
		staticStartPlayDelay = startPlayDelay;
		
		InputManager.onMouseDown 				+= OnMouseDown;
		InAppAdsManager.onVideoAdsComplete 		+= OnVideoAdsComplete;
		InAppAdsManager.onVideoAdsStart 		+= OnVideoAdsStart;
		
		Player.onDie 							+= OnPlayerDie;
		
		PauseMenu._OnOpen						+= OnOpenPauseMenu;
		PauseMenu._OnClose						+= OnClosePauseMenu;
		
		Scene.Manager._OnEnterScene				+= OnEnterScene;
		
		InitState();
	}
	
	private void InitState()
	{
		state = STATE.INIT;
		
		lastDieType = Player.DIE_TYPE.NONE;

		curTimeScale = 1f;
	}
	
	private void OnDestroy()
	{
		InputManager.onMouseDown 				-= OnMouseDown;
		InAppAdsManager.onVideoAdsComplete 		-= OnVideoAdsComplete;
		InAppAdsManager.onVideoAdsStart 		-= OnVideoAdsStart;
		
		Player.onDie 							-= OnPlayerDie;
		
		PauseMenu._OnOpen						-= OnOpenPauseMenu;
		PauseMenu._OnClose						-= OnClosePauseMenu;
		
		Scene.Manager._OnEnterScene				-= OnEnterScene;
		
		SetPause(false);
		// SetPause(false) restores curTimeScale, so the scale is then forced to 1 to keep a paused
		// or scaled clock from outlasting this object.
		Time.timeScale = 1;
	}
	
	private void OnEnterScene(Scene.Type sceneType)
	{
		if (sceneType == Scene.Type.Ingame) InitGame();
	}
	
	private void InitGame()
	{		
		SetPause(false);
		
		state = STATE.INIT;
		
		if (onInitGame != null) onInitGame();
	}
	
	private void OnMouseDown(Vector2 pos)
	{
	}
	
	private void OnVideoAdsComplete(InAppAdsManager.ADS_SHOW_STATE adsShowState)
	{
		SetPause(false);
		
		// Pause is lifted for any outcome, but only a fully watched ad resumes play and raises
		// onContinueGame; otherwise state is left as it was.
		if (adsShowState == InAppAdsManager.ADS_SHOW_STATE.FINISHED)
		{
			state = STATE.PLAY;
			
			if (onContinueGame != null) onContinueGame();
		}
	}
	
	private void OnVideoAdsStart()
	{
		SetPause(true);
	}
	
	public void DoStartGame()
	{
		// Unpausing first matters because WaitForSeconds in CoStartPlay counts scaled time and
		// would never finish at a time scale of 0.
		SetPause(false);
		
		state = STATE.START;
		
		if (onStartGame != null) onStartGame();
		
		StartCoroutine(CoStartPlay());
	}
	
	private IEnumerator CoStartPlay()
	{
		yield return new WaitForSeconds(startPlayDelay);
		
		DoPlayGame();
	}
	
	public static void DoPlayGame()
	{
		state = STATE.PLAY;
		
		if (onPlayGame != null) onPlayGame();
	}
	
	private void OnPlayerDie(Player.DIE_TYPE dieType, int dieCount, int goldNum, int distance)
	{
		// Pausing comes first, and progress and gold are saved before the branch so both the death
		// path and the defeat path keep them.
		SetPause(true);

		lastDieType = dieType;
		
		int score = CalculateScore(dieCount, goldNum, distance); 

		Singleton<PlayerManager>.Instance.SavePlayerData(dieCount, distance, score);

		Singleton<PlayerManager>.Instance.AddGold(goldNum);

		// die or defeat
		if (dieCount > limit_die)
		{
			DoDefeat();
			return;
		}
		
		try
		{
			// Any exception from opening the popup is swallowed, so the state change and onDie
			// still happen.
			Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.GamePopup, Target.PlayerDie, null);
		}
		catch
		{
		}

		state = STATE.DIE;
		
		if (onDie != null) onDie();
	}
	
	public static void DoDefeat()
	{
		try
		{
			Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.GamePopup, Target.GameResult, null);
		}
		catch
		{
		}
		
		state = STATE.DEFEAT;
		
		if (onDefeat != null) onDefeat();
	}
	
	private int CalculateScore(int dieCount, int coinNum, int distance)
	{
		return 0;
	}

	private void OnApplicationFocus(bool focusStatus)
	{
		// Regaining focus resumes play only where no pause menu or death screen holds it.
		if (focusStatus)
		{
			if (state != STATE.DIE && state != STATE.DEFEAT && !isPauseMenuOpen)
				SetPause(false);
		}
		
		else if(!isIgnoreOutFocusPause)
		{
			// Reached only when isIgnoreOutFocusPause is false; with its default of true, losing
			// focus leaves the game running.
			SetPause(true);
		}
    }

	/// <summary>
	/// Resuming restores curTimeScale, not 1, so a slowed or sped-up game keeps its speed after a
	/// pause.
	/// </summary>
	public void SetPause(bool isPause)
	{
		if (isPause)
			Time.timeScale = 0;
		
		else
			Time.timeScale = curTimeScale;
	}
	
	public void OnOpenPauseMenu()
	{
		isPauseMenuOpen = true;
		SetPause(true);
	}
	
	public void OnClosePauseMenu()
	{
		isPauseMenuOpen = false;
		SetPause(false);
	}
	
	public static void SetTimeScale(float scale)	
	{ 
		// Writes the clock directly without touching curTimeScale, so the next SetPause(false)
		// puts the old curTimeScale back.
		Time.timeScale = scale; 
	}
}
