/*
 * Checks the game's small building blocks, each from a fresh Game.Start, reading results from
 * singletons, scene objects or the text collected in Game.Output. A CSV table is written to a
 * temporary resources folder and read back. Player data is saved, then the game is restarted with
 * the returned data, to show which values persist. Sound pooling and the sound flags are checked
 * through cloned objects and printed lines. A hand-built Score tree checks how layouts and widgets
 * are found by child name, and the last tests cover listeners, the reward video and the banner
 * flow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UI.Message;
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void ATableSkipsCommentAndIdlessRowsKeepsTheFirstOfTwinColumnsAndIgnoresTheCommentColumn()
	{
		Game.Start();
		// The resources folder is global, so the old value is kept and put back in finally;
		// otherwise later tests would load from the temporary folder.
		string old = EngineHost.ResourcesFolder;
		EngineHost.ResourcesFolder = Directory.CreateTempSubdirectory("res").FullName;
		try
		{
			Directory.CreateDirectory(Path.Combine(EngineHost.ResourcesFolder, "Table"));
			// The first line starts with "//" and is dropped, the second gives the titles, and the
			// row with an empty Id cell is not reachable by any id.
			File.WriteAllText(Path.Combine(EngineHost.ResourcesFolder, "Table", "Rules.csv"),
				"//,a note\r\n,Id,Name,Comment,Name,Level\r\n,1,one,note,uno,3\r\n,,lost,x,y,9\r\n,2,two,note,dos,4\r\n");
			CSVReader table = new CSVReader("Rules");
			Assert.Equal(3, table.GetRowCount());
			Assert.Equal(new[] { "Id", "Name", "Comment", "Name", "Level" }, table.GetColumnTitle());
			// "one", not "uno": of the two Name columns, the first one wins.
			Assert.Equal("one", table.Find(1, "Name"));
			Assert.Equal("2", table.Find(2, "Id"));
			Assert.Equal("4", table.Find(2, "Level"));
			// The row holds "note" under Comment, yet Find gives an empty string, so that column
			// is never read.
			Assert.Equal(string.Empty, table.Find(1, "Comment"));
			// Only ids 1 and 2 exist, so id 3 finds nothing and gives an empty string rather than
			// throwing.
			Assert.Equal(string.Empty, table.Find(3, "Id"));
		}
		finally { EngineHost.ResourcesFolder = old; }
	}

	[Fact]
	public void TheBestDistanceOnlyRises()
	{
		Game.Start();
		PlayerManager player = Singleton<PlayerManager>.Instance;
		player.SavePlayerData(0, 500, 10);
		// A shorter distance, 300 after 500, leaves the best at 500; only 800 raises it.
		player.SavePlayerData(1, 300, 5);
		Assert.Equal(500, player.GetMaxDist());
		player.SavePlayerData(2, 800, 5);
		Assert.Equal(800, player.GetMaxDist());
	}

	[Fact]
	public void GoldIsSavedAtOnceAndEachNewTotalIsReported()
	{
		// Game.Start returns the saved data, and Game.Start(data) restarts from it, so a value
		// seen after the restart was really stored and not just held in memory.
		string data = Game.Start();
		var totals = new List<int>();
		// _OnCurGold gets the running total, not the amount added: 5, then 5 + 7 = 12.
		Singleton<PlayerManager>.Instance._OnCurGold += totals.Add;
		Singleton<PlayerManager>.Instance.AddGold(5);
		Singleton<PlayerManager>.Instance.AddGold(7);
		Assert.Equal(new[] { 5, 12 }, totals);
		Game.Start(data);
		Assert.Equal(12, Singleton<PlayerManager>.Instance.GetGold());
	}

	[Fact]
	public void AFlagSurvivesARestartAndOnlyAStoredOneReadsTrue()
	{
		string data = Game.Start();
		Singleton<PlayerManager>.Instance.SetRecommed(true);
		Game.Start(data);
		Assert.True(Singleton<PlayerManager>.Instance.IsRecommended());
		// The flag is kept under the device id plus "IsRecommended"; writing 2 there makes it read
		// false, so only the value SetRecommed(true) stores counts as true.
		PlayerPrefs.SetInt(SystemInfo.deviceUniqueIdentifier + "IsRecommended", 2);
		Game.Start(data);
		Assert.False(Singleton<PlayerManager>.Instance.IsRecommended());
	}

	/// <summary>
	/// Instantiated copies get "(Clone)" added to their name, which separates pooled copies from
	/// the source object among the root objects.
	/// </summary>
	static GameObject[] Copies(string name)
	{
		return EngineHost.Roots.Where(g => g.name == name + "(Clone)").ToArray();
	}

	[Fact]
	public void ASoundsPoolGrowsWhileAllAreBusyAndReusesCopiesWhenTheClipEnds()
	{
		Game.Start();
		// Each play finds every existing copy busy, so three plays at once leave three active
		// copies.
		for (int i = 0; i < 3; i++) Sound.Manager.Play(Sound.Effect.Coin);
		Assert.Equal(3, Copies("Coin").Count(g => g.activeSelf));
		// By 0.6 s the clip has ended and every copy is deactivated but kept.
		Game.Play("wait 0.6");
		Assert.DoesNotContain(Copies("Coin"), g => g.activeSelf);
		// The next play reuses an idle copy, so the count stays at 3 instead of growing to 4.
		Sound.Manager.Play(Sound.Effect.Coin);
		Assert.Equal(3, Copies("Coin").Length);
		Assert.Single(Copies("Coin"), g => g.activeSelf);
	}

	[Fact]
	public void TheSoundFlagGatesNamedSoundsAndMutesThemWhileTheEffectFlagGatesEffects()
	{
		Game.Start();
		Sound.Manager.Play(Sound.Name.LobbyBG);
		// Turning sound off mutes the background that is already playing by setting its volume to
		// 0 and leaves it active; a new named sound then prints nothing.
		Sound.Manager.EnableSound(false);
		Assert.Equal(0f, Copies("LobbyBG").Single(g => g.activeSelf).GetComponent<AudioSource>().volume);
		Assert.Equal("", Played(() => Sound.Manager.Play(Sound.Name.IngameBG)));
		// Effects are gated only by their own flag, so a coin still plays until
		// EnableEffect(false).
		Assert.Contains("Sound: play Coin", Played(() => Sound.Manager.Play(Sound.Effect.Coin)));
		Sound.Manager.EnableEffect(false);
		Assert.Equal("", Played(() => Sound.Manager.Play(Sound.Effect.Coin)));
	}

	static string Played(Action play)
	{
		// The length of the output before the action is recorded, so the returned substring holds
		// only what the action printed.
		int from = Game.Output.GetStringBuilder().Length;
		play();
		return Game.Output.ToString().Substring(from);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		// Each call appends a child, so GetChild indices follow the order of the Child calls in
		// BuildScore.
		go.transform.parent = parent.transform;
		return go;
	}

	// A Score entity with its ScoreText layout (two labels, two buttons, an unknown and a plain child),
	// a second ScoreText and a child with no layout class.
	static UI.View.Score BuildScore()
	{
		// Root children by index: 0 is the filled ScoreText, 1 is the empty ScoreText, 2 is
		// NoSuchLayout. Under the first ScoreText: 0 Label_Dist, 1 Label_Coin, 2 Button_Ok, 3
		// ButtonAni_Play.
		GameObject root = new GameObject("Score");
		GameObject text = Child(root, "ScoreText");
		Child(text, "Label_Dist").AddComponent<UILabel>();
		Child(text, "Label_Coin").AddComponent<UILabel>();
		Child(text, "Button_Ok").AddComponent<UIButton>();
		Child(text, "ButtonAni_Play").AddComponent<UIButton>();
		Child(text, "Nothing_Here");
		Child(text, "Plain");
		Child(root, "ScoreText");
		Child(root, "NoSuchLayout");
		// The Score component is added last, so the whole tree already exists when it sets itself
		// up.
		return root.AddComponent<UI.View.Score>();
	}

	[Fact]
	public void APackageMakesOneLayoutPerNamedChildAndALayoutOneWidgetPerPrefixedChild()
	{
		Game.Start();
		UI.View.Score score = BuildScore();
		Transform root = score.transform;
		UI.View.ScoreText layout = score.GetLayout<UI.View.ScoreText>("ScoreText");
		// GetLayout returns the component placed on the first child named "ScoreText", and that
		// layout points back to the Score through _Parent.
		Assert.Same(root.GetChild(0).GetComponent<UI.View.ScoreText>(), layout);
		Assert.Same(score, layout._Parent);
		Assert.NotNull(root.GetChild(1).GetComponent<UI.View.ScoreText>());
		// A child name that matches no layout class gets no UILayout at all.
		Assert.Null(root.GetChild(2).GetComponent<UILayout>());
		// The "Button_" prefix produces a UIObjectButton that wraps the UIButton on that same
		// child (index 2).
		Assert.Same(root.GetChild(0).GetChild(2).GetComponent<UIButton>(), layout.GetWidget<UIObjectButton>("Button_Ok").Button);
		// Label_Dist made a label widget, so asking for it as a button gives null.
		Assert.Null(layout.GetWidget<UIObjectButton>("Label_Dist"));
		Assert.NotNull(layout.GetWidget<UIObjectButtonAnimation>("ButtonAni_Play"));
		// An unknown prefix ("Nothing_") and a name without any prefix ("Plain") both produce no
		// widget.
		Assert.Null(layout.GetWidget<UIObject>("Nothing_Here"));
		Assert.Null(layout.GetWidget<UIObject>("Plain"));
		layout.SetCoinCount(12);
		// SetCoinCount(12) writes "12" to Label_Coin, which is child 1 of the first ScoreText.
		Assert.Equal("12", root.GetChild(0).GetChild(1).GetComponent<UILabel>().text);
	}

	[Fact]
	public void AnAttributeReportsEachChangeFromItsFirstValueOnButNotARepeat()
	{
		Attribute<string> name = new Attribute<string>();
		var heard = new List<string>();
		// A listener gets both the previous and the current value. The first value has no previous
		// value, so the concatenation gives ">a".
		name.AddListener((pre, cur) => heard.Add(pre + ">" + cur));
		name.SetValue("a");
		// Setting the same "a" again reports nothing; "b" then reports "a>b".
		name.SetValue("a");
		name.SetValue("b");
		Assert.Equal(new[] { ">a", "a>b" }, heard);
	}

	[Fact]
	public void ATelegramReachesOnlyTheListenersOfItsType()
	{
		Game.Start();
		UI.View.Score score = BuildScore();
		var got = new List<string>();
		score.AddListener(UI.Message.Type.Refresh, t => got.Add("a" + t._ExtraInfo));
		score.AddListener(UI.Message.Type.Refresh, t => got.Add("b" + t._ExtraInfo));
		score.AddListener(UI.Message.Type.Touch_Buy, t => got.Add("buy"));
		score.PostMsg(new Telegram(UI.Message.Type.Refresh, 5));
		// Both Refresh listeners run in the order they were added and receive the extra info 5;
		// the Touch_Buy listener never runs.
		Assert.Equal(new[] { "a5", "b5" }, got);
	}

	[Fact]
	public void ARewardVideoAskedForBeforeItsZoneIsReadyPlaysWhenTheZoneBecomesAvailable()
	{
		Game.Start();
		AdColonyRewardVideoAdManager ads = AdColonyRewardVideoAdManager.Instance;
		int started = 0;
		bool? rewarded = null;
		ads.onVideoStarted = () => started++;
		ads.onV4VCResult = (success, name, amount) => rewarded = success;
		// Asked for before Init and before its zone is available, the video does not start but is
		// remembered.
		ads.ShowRewardVideo();
		Assert.Equal(0, started);
		ads.Init();
		// When availability turns true for its own zone, the remembered request plays: the start
		// count rises to 1 and the reward result reports success.
		AdColony.OnAdAvailabilityChange(true, ads.zoneString);
		Assert.Equal(1, started);
		Assert.True(rewarded);
	}

	/// <summary>
	/// Only whole lines equal to the text after trimming are counted, so the same words inside a
	/// longer line don't count.
	/// </summary>
	static int Count(string text, string line) { return text.Split('\n').Count(l => l.Trim() == line); }

	[Fact]
	public void TheBannerShowsInMainHidesDuringARunAndShowsAgainInTheLobby()
	{
		Game.Start();
		Assert.Equal(1, Count(Game.Play("wait 0.5"), "Ad: banner shown"));
		// Main also readies the video without reward and the interstitials, each shown one loaded anew.
		bool? finished = null;
		AdManager.Instance.onVideoFinished = shown => finished = shown;
		// Each interstitial call shows one ad, so two calls print two lines.
		string ads = Played(() => { AdManager.Instance.ShowNonRewardVideoAd(); AdmobManager.Instance.Showinterstitial(); AdmobManager.Instance.Showinterstitial(); });
		Assert.True(finished);
		Assert.Equal(2, Count(ads, "Ad: interstitial shown"));
		Game.Play("touch SceneUI_View_Main/ViewMainMenu/ViewMainMenuBtnLayout/ImageLabelButton_Start", "wait 0.1");
		// The talk is marked as read before the run starts, so the Talk popup does not block the
		// mode button.
		Singleton<PlayerManager>.Instance.SaveTalk(true);
		string run = Game.Play("touch SceneUI_View/LobbyMenu/Button_Start", "touch SceneUI_View/GameMode/Button_Mode0", "wait 1.2");
		// The banner is hidden once while the run is going.
		Assert.Equal(1, Count(run, "Ad: banner hidden"));
		string lobby = Game.Play("touch SceneUI_View/GameHUD/Pause/PauseBtn/ImageLabelButton_Pause", "touch SceneUI_Popup_Game/PauseMenu/Button_Lobby", "wait 0.5");
		// Leaving through pause and then Lobby shows the banner exactly once more.
		Assert.Equal(1, Count(lobby, "Ad: banner shown"));
		Assert.NotNull(GameObject.Find("SceneUI_View/LobbyMenu"));
	}
}
