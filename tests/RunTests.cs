/*
 * Drives runs in the Ingame scene with the scripted touches, swipes, tilts, keys and waits of
 * Game.Play. ToRun brings each test from a fresh start to the PLAY state. Roads sets the road
 * rates, before the map is made, on both the map and the mode table, so only the road kinds a test
 * needs appear. RunUntil moves time on in 0.1 s steps until a condition holds, and the tests then
 * check distance, state, death type and saved results.
 */
using System;
using UnityEngine;
using Xunit;

public class RunTests
{
	/// <summary>
	/// The popup shown when the runner dies; it holds Retry and Continue.
	/// </summary>
	const string Die = "SceneUI_Popup_Game/PlayerDie";

	// From the lobby into a run of the given mode button (the talk already read), after the start delay;
	// roads, when given, are set before the map is made (see Roads).
	public static void ToRun(int mode, string data = null, int[] roads = null)
	{
		data = Game.Start(data);
		if (roads != null) Roads(roads);
		Game.Play("wait 0.2", "touch SceneUI_View_Main/ViewMainMenu/ViewMainMenuBtnLayout/ImageLabelButton_Start", "wait 0.1");
		// The talk is saved as read before Start is pressed, so the mode button leads straight
		// into the run.
		Singleton<PlayerManager>.Instance.SaveTalk(true);
		Game.Play("touch SceneUI_View/LobbyMenu/Button_Start", "touch SceneUI_View/GameMode/Button_Mode" + mode, "wait 1.2");
		// The 1.2 s wait covers the start delay, after which the state must be PLAY.
		Assert.Equal(GameController.STATE.PLAY, GameController.state);
	}

	// Rates of the roads made from now on, in the map's inspector values and in every mode:
	// front, left corner, then empty, barricade, coin, and the right corner if given.
	static void Roads(params int[] rate)
	{
		// Before any map exists, the rates go into the MapManager on the loaded Ingame resource,
		// which the map is made from; once a map instance exists, that instance is changed
		// instead.
		MapManager map = ((GameObject)Resources.Load("Scene/Ingame")).transform.Find("MapManager").GetComponent<MapManager>();
		if (MapManager.instance != null) map = MapManager.instance;
		// Only a sixth entry gives a right-corner rate; a five-entry array leaves it at 0. For
		// example, Corners {0,100,100,0,0} gives no front roads, only left corners, and every road
		// empty.
		map.roadApearRate.frontRoadRate = rate[0]; map.roadApearRate.leftRoadRate = rate[1]; map.roadApearRate.rightRoadRate = rate.Length > 5 ? rate[5] : 0;
		map.roadComponentApearRate.emptyRoad = rate[2]; map.roadComponentApearRate.barricade = rate[3]; map.roadComponentApearRate.coin = rate[4];
		// Mode ids 1 to 3 are all changed, so the rates hold whichever mode button is pressed.
		for (int id = 1; id <= 3; id++)
		{
			ModeData mode = Singleton<ModeTable>.Instance.GetModeData(id);
			mode.roadTypeRate.front = rate[0]; mode.roadTypeRate.corner_left = rate[1]; mode.roadTypeRate.corner_right = rate.Length > 5 ? rate[5] : 0;
			mode.roadComponentRate.emptyRoad = rate[2]; mode.roadComponentRate.barricade = rate[3]; mode.roadComponentRate.coin = rate[4];
		}
	}

	/// <summary>
	/// Read in Roads order: Empty is all front roads with nothing on them, Barricades and Coins are
	/// front roads that all carry one component, and RightCorners is all right corners.
	/// </summary>
	public static readonly int[] Empty = { 100, 0, 100, 0, 0 }, Corners = { 0, 100, 100, 0, 0 }, Barricades = { 100, 0, 0, 100, 0 }, Coins = { 100, 0, 0, 0, 100 }, RightCorners = { 0, 0, 100, 0, 0, 100 };

	static void RunUntil(Func<bool> done, float seconds = 20f)
	{
		// The condition is checked before each step, so the loop stops at the first true or after
		// seconds / 0.1 steps (200 for 20 s).
		for (float t = 0; t < seconds && !done(); t += 0.1f) Game.Play("wait 0.1");
	}

	[Fact]
	public void TheRunnerRunsOnRoadsMadeAheadAndRemovedBehind()
	{
		ToRun(0, null, Empty);
		Transform roads = GameObject.Find("Ingame/MapManager/CreatedRoad").transform;
		Game.Play("wait 4");
		Assert.Equal(Player.STATE.RUN, Player.instance.state);
		Assert.True(Player.moveDistance > 40f);
		// The HUD shows the distance with a fraction; its whole part must equal the whole part of
		// moveDistance.
		Assert.Equal(((int)Player.moveDistance).ToString(), Game.Text("SceneUI_View/GameHUD/Score/ScoreText/Label_Dist").Split('.')[0]);
		// The road count never goes past maxRoadCount + 1, which shows that roads behind are
		// removed.
		Assert.True(roads.childCount <= MapManager.instance.maxRoadCount + 1);
		float farthest = 0f;
		// In the runner's local space, z is the distance ahead along its facing, so a road more
		// than 60 ahead shows that roads are made in advance.
		foreach (Transform road in roads) farthest = Math.Max(farthest, Player.instance.transform.InverseTransformPoint(road.position).z);
		Assert.True(farthest > 60f);
	}

	[Fact]
	public void SwipesJumpAndRollAndATiltStopsAtTheFence()
	{
		ToRun(0, null, Empty);
		Game.Play("swipe up");
		Assert.Equal(Player.STATE.JUMP, Player.instance.state);
		Game.Play("wait 1.5");
		Assert.Equal(Player.STATE.RUN, Player.instance.state);
		Game.Play("swipe down");
		Assert.Equal(Player.STATE.ROLL, Player.instance.state);
		// The tilt pushes the runner right; after 3 s more it is stopped between 1 and
		// sideMoveLimit, with 0.01 allowed for float error.
		Game.Play("wait 1.5", "tilt 1", "wait 1");
		Assert.True(Player.instance.transform.localPosition.x > 0.5f);
		Game.Play("wait 3");
		Assert.InRange(Player.instance.transform.localPosition.x, 1f, Player.instance.sideMoveLimit + 0.01f);
		Assert.Equal(Player.STATE.RUN, Player.instance.state);
	}

	[Fact]
	public void ASwipeBeforeACornerTurnsTheRunnerAndNoSwipeIsAFall()
	{
		ToRun(1, null, Corners);
		// Without a swipe the runner never turns, so only the state change ends the loop, and the
		// death is a FALL.
		RunUntil(() => Player.lookDir.x < -0.5f || GameController.state != GameController.STATE.PLAY, 10f);
		Assert.Equal(GameController.STATE.DIE, GameController.state);
		Assert.Equal(Player.DIE_TYPE.FALL, GameController.lastDieType);
		// A map made again starts straight ahead, whatever the last one turned.
		MapManager.instance.InitMap();
		// The first road of a new map faces +z even after the last map turned.
		Assert.Equal(new Vector3(0, 0, 1), GameObject.Find("Ingame/MapManager/CreatedRoad/1_Road_Front1_1").transform.forward);

		ToRun(1, null, Corners);
		// A left swipe is tried every 0.1 s until the runner faces -x; the enemy then faces the
		// same way.
		RunUntil(() => { Game.Play("swipe left"); return Player.lookDir.x < -0.5f || GameController.state != GameController.STATE.PLAY; }, 10f);
		Assert.Equal(new Vector3(-1, 0, 0), Player.lookDir);
		Assert.Equal(new Vector3(-1, 0, 0), Game.Find<Enemy>("Enemy").lookDir);
		float distance = Player.moveDistance;
		Game.Play("swipe right", "wait 1");
		// Another swipe and a second of running still add more than 5 to the distance, so the run
		// goes on.
		Assert.True(Player.moveDistance > distance + 5f);

		// Turned right (the right side along -z), a tilt to the right still stops at the right fence.
		ToRun(1, null, RightCorners);
		RunUntil(() => { Game.Play("swipe right"); return Player.lookDir.x > 0.5f || GameController.state != GameController.STATE.PLAY; }, 10f);
		// The limit is raised so that the fence, not sideMoveLimit, is what stops the tilt.
		Player.instance.sideMoveLimit = 3f;
		Game.Play("tilt 1", "wait 2");
		Vector3 side = Player.instance.transform.position - Player.scriptLastEnterRoad.transform.position;
		Assert.Equal(GameController.STATE.PLAY, GameController.state);
		// The sideways offset is the dot product of the position difference with rightDir on x and
		// z, so it holds for any facing. Facing +x, rightDir is (0,0,-1), so a runner 2 below the
		// road's z gives 2.
		Assert.InRange(side.x * Player.rightDir.x + side.z * Player.rightDir.z, 1.5f, 2.5f);
	}

	[Fact]
	public void ABarricadeEndsTheRunAndContinueAfterTheVideoGoesOnInvincible()
	{
		ToRun(0, null, Barricades);
		RunUntil(() => GameController.state != GameController.STATE.PLAY);
		Assert.Equal(Player.DIE_TYPE.BARRICADE, GameController.lastDieType);
		// Losing and regaining focus while dead leaves time stopped at 0.
		Game.Play("focus off", "focus on");
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(GameObject.Find(Die + "/Button_Retry"));

		// Offline, Continue only shows the no-internet message, and the runner stays dead.
		Game.Play("net off", "touch " + Die + "/Button_Continue");
		Assert.Equal("No internet connection.", Game.Text("SceneUI_Popup_Game/UIMsgBox/Label_Text"));
		Game.Play("touch SceneUI_Popup_Game/UIMsgBox/Button_Click", "net on");
		Assert.Equal(GameController.STATE.DIE, GameController.state);

		// Empty roads are set first so that the continued run does not hit a barricade at once.
		Roads(Empty);
		string shown = Game.Play("touch " + Die + "/Button_Continue", "wait 1");
		Assert.Null(GameObject.Find(Die));
		Assert.Equal(GameController.STATE.PLAY, GameController.state);
		Assert.True(Player.instance.isInvincible);
		Assert.Equal(Player.STATE.RUN, Player.instance.state);
	}

	[Fact]
	public void TheSecondDeathBanksTheGoldAndKeepsTheBestDistance()
	{
		string data = Game.Start();
		ToRun(0, data, Coins);
		Singleton<PlayerManager>.Instance.SaveStatCoin(2);
		// Gold at 100 and chest at 0 make every coin plain gold.
		MapManager.instance.coin_rate.gold = 100; MapManager.instance.coin_rate.chest = 0;
		Game.Play("wait 5");
		int sum = Player.getGoldSum;
		// With coin stat 2, the expected sum is a multiple of 3, meaning each gold pick-up is
		// worth 3.
		Assert.True(sum > 0 && sum % 3 == 0);
		Assert.Equal(sum.ToString(), Game.Text("SceneUI_View/GameHUD/Score/ScoreText/Label_Coin"));

		Roads(Barricades);
		RunUntil(() => GameController.state != GameController.STATE.PLAY);
		// The first death is continued, so the second death is the one that ends the run with
		// DEFEAT and banks the gold.
		Game.Play("touch " + Die + "/Button_Continue", "wait 1");
		Roads(Barricades);
		RunUntil(() => GameController.state != GameController.STATE.PLAY);
		Assert.Equal(GameController.STATE.DEFEAT, GameController.state);
		int gold = Singleton<PlayerManager>.Instance.GetGold();
		int best = Singleton<PlayerManager>.Instance.GetMaxDist();
		Assert.True(gold >= sum && best > 0);
		Assert.NotNull(GameObject.Find("SceneUI_Popup_Game/GameResult/Button_Again"));

		Game.Play("touch SceneUI_Popup_Game/GameResult/Button_Again", "wait 1.5");
		Assert.Equal(GameController.STATE.PLAY, GameController.state);
		// After a restart from the saved data, the gold and the best distance match, so both were
		// stored at defeat.
		Game.Start(data);
		Assert.Equal(gold, Singleton<PlayerManager>.Instance.GetGold());
		Assert.Equal(best, Singleton<PlayerManager>.Instance.GetMaxDist());
	}

	[Fact]
	public void ThePauseMenuStopsTimeAndItsButtonsResumeRetryOrLeave()
	{
		ToRun(0);
		// The focus toggle while paused must not restart time.
		Game.Play("touch SceneUI_View/GameHUD/Pause/PauseBtn/ImageLabelButton_Pause", "focus off", "focus on");
		Assert.Equal(0f, Time.timeScale);
		float distance = Player.moveDistance;
		Game.Play("wait 1");
		// With timeScale 0, a second of waiting adds no distance.
		Assert.Equal(distance, Player.moveDistance);
		Game.Play("touch SceneUI_Popup_Game/PauseMenu/Button_Continue", "wait 0.5");
		Assert.True(Time.timeScale > 0f && Player.moveDistance > distance);
		Game.Play("touch SceneUI_View/GameHUD/Pause/PauseBtn/ImageLabelButton_Pause", "touch SceneUI_Popup_Game/PauseMenu/Button_Retry", "wait 1.5");
		Assert.Equal(GameController.STATE.PLAY, GameController.state);
		// Retry starts a new run, so the distance is back below the old value plus 20.
		Assert.True(Player.moveDistance < distance + 20f);
		Game.Play("touch SceneUI_View/GameHUD/Pause/PauseBtn/ImageLabelButton_Pause", "touch SceneUI_Popup_Game/PauseMenu/Button_Lobby", "wait 0.5");
		Assert.NotNull(GameObject.Find("SceneUI_View/LobbyMenu"));
	}

	[Fact]
	public void TheSkillButtonWithAFullGaugeMakesTheRunnerInvincible()
	{
		// The skill table is read the same on a phone whose decimal separator is a comma.
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// German culture uses a comma as the decimal separator; the skill table is read during
		// start-up inside this block and must still give 0.5.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try { ToRun(0); Assert.Equal(0.5f, Singleton<Table.Skill>.Instance.Find(0)._DurationPerEnchant); }
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
		Game.Play("touch SceneUI_View/GameHUD/Button_Skill");
		// With an empty gauge, the skill button does nothing.
		Assert.False(Player.instance.isInvincible);
		// Filling the gauge to the maximum sets its fill to 1; using the skill then empties it to
		// 0.
		Player.onPlayerGetSkillGold(Player.MAX_SKILL_GOLD_STORAGE);
		Assert.Equal(1f, Game.Find<UISprite>("SceneUI_View/GameHUD/Sprite_Gauge").fillAmount);
		Game.Play("touch SceneUI_View/GameHUD/Button_Skill");
		Assert.True(Player.instance.isInvincible);
		Assert.Equal(0f, Game.Find<UISprite>("SceneUI_View/GameHUD/Sprite_Gauge").fillAmount);
	}
}
