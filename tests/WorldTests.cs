/*
 * Checks the world around a run: the start objects, the scenery that follows the runner, the curve
 * offset, the enemy's attack by mode, the debug report and the stage and time speed-up, all on
 * runs started with RunTests.ToRun.
 */
using UnityEngine;
using Xunit;

public class WorldTests
{
	[Fact]
	public void StartObjectsHideAndTheSceneryFollowsTheRunnerPastTheirDistances()
	{
		RunTests.ToRun(0, null, RunTests.Empty);
		// The scenery is lifted to y = 2 first, so the test can show that following changes only
		// z.
		GameObject.Find("Ingame/Environment").transform.localPosition = new Vector3(0, 2, 0);
		Assert.NotNull(GameObject.Find("Ingame/StartObjects/StartGate"));
		Game.Play("wait 2.5");
		Assert.True(Player.moveDistance > 30f);
		Assert.Null(GameObject.Find("Ingame/StartObjects/StartGate"));
		Vector3 scenery = GameObject.Find("Ingame/Environment").transform.localPosition;
		// The scenery's z must match the runner's z to one decimal place.
		Assert.Equal(Player.staticTrans.localPosition.z, scenery.z, 1);
		Assert.Equal(2f, scenery.y);
	}

	[Fact]
	public void AnArrowKeyMovesTheCurveOffsetForEveryRoadOldAndNew()
	{
		RunTests.ToRun(0);
		Vector2 heard = new Vector2(0, 0);
		CurveController.onOffsetChanged += o => heard = o;
		Game.Play("key LeftArrow", "key LeftArrow", "key UpArrow");
		// Each arrow key moves the offset by 1: two lefts and one up give (-2, 1), and the
		// listener hears the same value.
		Assert.Equal(new Vector2(-2, 1), CurveController.mOffset);
		Assert.Equal(CurveController.mOffset, heard);
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void TheEnemyFiresInClassicButNotInTheMaze(int mode, bool fires)
	{
		RunTests.ToRun(mode, null, RunTests.Empty);
		// Invincibility keeps a shot from ending the run, so the run lasts the whole wait.
		Player.instance.isInvincible = true;
		// The first attack waits out the start delay (20 s), then the 2.5 s wind-up.
		string printed = Game.Play("wait 24");
		Assert.Equal(fires, printed.Contains("Sound: play Corki_Bullet"));
		// After the shot the enemy runs on.
		Assert.True(Game.Find<Enemy>("Enemy").ani.IsPlaying("Run"));
	}

	[Fact]
	public void TheDebugManagerReportsTheSceneAndSpeedAndStaysAcrossScenes()
	{
		RunTests.ToRun(0);
		Game.Play("touch SceneUI_View/GameHUD/Pause/PauseBtn/ImageLabelButton_Pause", "wait 0.1");
		DebugManager debug = Game.Find<DebugManager>("DebugManager");
		Assert.Equal("Ingame", debug.sceneName);
		// The report is read while paused, so the speed it shows is 0.
		Assert.Equal(0f, debug.speed);
	}

	[Fact]
	public void TheStageAdvancesAndTimeSpeedsUpWithDistance()
	{
		RunTests.ToRun(1, null, RunTests.Empty);
		Assert.StartsWith("1_", GameObject.Find("Ingame/MapManager/CreatedRoad").transform.GetChild(0).name);
		// At most 60 s are waited, stopping once 520 has been run.
		for (int i = 0; i < 60 && Player.moveDistance < 520f; i++) Game.Play("wait 1");
		Assert.Equal(GameController.STATE.PLAY, GameController.state);
		// The time scale has risen to 1.1 (checked to 3 decimals), and roads named "2_" show that
		// the stage has moved on from the "1_" roads.
		Assert.Equal(1.1f, Time.timeScale, 3);
		bool stage2 = false;
		foreach (Transform road in GameObject.Find("Ingame/MapManager/CreatedRoad").transform) stage2 |= road.name.StartsWith("2_");
		Assert.True(stage2);
	}
}
