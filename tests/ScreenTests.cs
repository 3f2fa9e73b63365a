/*
 * Checks the lobby, the game menu, the stores, the settings and the reward buttons by touching
 * object paths and checking which screens are open. Most tests start at the lobby through
 * Game.ToLobby. Passing the saved data back to Game.Start or ToLobby shows what persists: the
 * talk, the gold and the stat levels.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
	const string Lobby = "SceneUI_View/LobbyMenu";
	const string Menu = "SceneUI_View/GameMenu";
	const string Store = "SceneUI_Popup_Game/ItemStore";

	/// <summary>
	/// GameObject.Find returns only active objects, so a path that is found means that screen is
	/// shown.
	/// </summary>
	static bool Shown(string path) { return GameObject.Find(path) != null; }

	[Fact]
	public void TheLobbysButtonsOpenTheModePickerTheGameMenuAndTheTutorial()
	{
		Game.ToLobby();
		Game.Play("touch " + Lobby + "/Button_Start");
		Assert.True(Shown("SceneUI_View/GameMode") && !Shown(Lobby));
		// Button_Prev returns to the lobby, so the next touch finds the lobby again.
		Game.Play("touch SceneUI_View/GameMode/Button_Prev");
		Game.Play("touch " + Lobby + "/Button_Menu");
		Assert.True(Shown(Menu) && !Shown(Lobby));
		Game.Play("touch " + Menu + "/Button_Prev");
		Game.Play("touch " + Lobby + "/Button_Tutorial");
		Assert.Equal("Swipe left or right to turn at a corner.", Game.Text("SceneUI_View/Tutorial/Page_Turn/Label"));
		Game.Play("touch SceneUI_View/Tutorial/ButtonClose");
		Assert.True(Shown(Lobby) && !Shown("SceneUI_View/Tutorial"));
	}

	[Fact]
	public void TheFirstRunGoesThroughTheTalkAndTheNextStraightIntoTheGame()
	{
		string data = Game.Start();
		Game.ToLobby(data);
		Game.Play("touch " + Lobby + "/Button_Start", "touch SceneUI_View/GameMode/Button_Mode0");
		string line = Game.Text("SceneUI_Popup_Game/Talk/TalkContent/Label_Talk");
		Game.Play("touch SceneUI_Popup_Game/Talk/Button_Click");
		// A click makes the line longer, so each click reveals more text.
		Assert.True(Game.Text("SceneUI_Popup_Game/Talk/TalkContent/Label_Talk").Length > line.Length);
		// At most 20 clicks are used, so a talk that never closes fails the assertion instead of
		// looping forever.
		for (int i = 0; i < 20 && Shown("SceneUI_Popup_Game/Talk"); i++) Game.Play("touch SceneUI_Popup_Game/Talk/Button_Click");
		Assert.False(Shown("SceneUI_Popup_Game/Talk"));
		// After the talk the state is START, and the read talk has been saved.
		Assert.Equal(GameController.STATE.START, GameController.state);
		Assert.True(Singleton<PlayerManager>.Instance.GetTalk());

		Game.ToLobby(data);
		// With the talk saved, the second start skips it, and Button_Mode2 selects SPEED_RACER.
		Game.Play("touch " + Lobby + "/Button_Start", "touch SceneUI_View/GameMode/Button_Mode2");
		Assert.False(Shown("SceneUI_Popup_Game/Talk"));
		Assert.Equal(Define.GAME_MODE.SPEED_RACER, GameController.instance.gameMode);
	}

	[Fact]
	public void TheGameMenuShowsTheProfileTogglesSoundAndOpensTheStores()
	{
		Game.ToLobby();
		Singleton<PlayerManager>.Instance.AddGold(70);
		Game.Play("touch " + Lobby + "/Button_Menu");
		Assert.Equal("70", Game.Text(Menu + "/Profile/Label_Gold"));
		Assert.False(string.IsNullOrEmpty(Game.Text(Menu + "/Profile/Label_Name")));
		string bgm = Game.Text(Menu + "/Button_Bgm/Label");
		Game.Play("touch " + Menu + "/Button_Bgm");
		// Toggling background music changes the button's label.
		Assert.NotEqual(bgm, Game.Text(Menu + "/Button_Bgm/Label"));
		Game.Play("touch " + Menu + "/Profile");
		Assert.True(Shown("SceneUI_View/CharStore"));
		Game.ToLobby();
		Game.Play("touch " + Lobby + "/Button_Menu", "touch " + Menu + "/Button_Item");
		Assert.True(Shown(Store) && !Shown(Menu));
		Game.Play("touch " + Store + "/Button_Prev");
		Assert.True(Shown(Menu) && !Shown(Store));
	}

	[Fact]
	public void TheItemStoreSellsLevelsForGoldAndKeepsThem()
	{
		string data = Game.Start();
		Game.ToLobby(data);
		// This gold is enough for every purchase, so only the top level can refuse a buy.
		Singleton<PlayerManager>.Instance.AddGold(100000);
		Game.Play("touch " + Lobby + "/Button_Menu", "touch " + Menu + "/Button_Item");
		Game.Play("touch " + Store + "/StatSpeed/ButtonUp", "touch " + Store + "/StatValue/ButtonUp", "touch " + Store + "/StatTime/ButtonUp");
		Assert.Equal("1", Game.Text(Store + "/StatSpeed/Label_Value"));
		Assert.Equal("1", Game.Text(Store + "/StatValue/Label_Value"));
		Assert.Equal("1", Game.Text(Store + "/StatTime/Label_Value"));
		int gold = Singleton<PlayerManager>.Instance.GetGold();
		Assert.True(gold < 100000);
		Assert.Equal(gold.ToString(), Game.Text(Store + "/Gold/Label"));
		// Six more buys take speed from 1 to the top level of 5; the extra touches show the
		// highest-level message.
		for (int i = 0; i < 6; i++) Game.Play("touch " + Store + "/StatSpeed/ButtonUp");
		Assert.Equal("Already at the highest level.", Game.Text("SceneUI_Popup_Game/UIMsgBox/Label_Text"));
		gold = Singleton<PlayerManager>.Instance.GetGold();

		Game.ToLobby(data);
		Assert.Equal(gold, Singleton<PlayerManager>.Instance.GetGold());
		// The StatSpeed row holds the invincible-speed stat, and the StatValue row holds the coin
		// stat.
		Assert.Equal(5, Singleton<PlayerManager>.Instance.GetStatInvincibleSpeed());
		Assert.Equal(1, Singleton<PlayerManager>.Instance.GetStatCoin());
		// Opened again, the store shows the saved levels, with no message box for the top one.
		Game.Play("touch " + Lobby + "/Button_Menu", "touch " + Menu + "/Button_Item");
		Assert.Equal("5", Game.Text(Store + "/StatSpeed/Label_Value"));
		Assert.Equal("1", Game.Text(Store + "/StatTime/Label_Value"));
		Assert.False(Shown("SceneUI_Popup_Game/UIMsgBox"));
	}

	[Fact]
	public void TooLittleGoldGivesTheMessageBoxWhoseButtonClosesIt()
	{
		Game.ToLobby();
		Game.Play("touch " + Lobby + "/Button_Menu", "touch " + Menu + "/Button_Item", "touch " + Store + "/StatSpeed/ButtonUp");
		// With no gold, the buy is refused and the level stays at 0.
		Assert.Equal("Not enough gold.", Game.Text("SceneUI_Popup_Game/UIMsgBox/Label_Text"));
		Assert.Equal("0", Game.Text(Store + "/StatSpeed/Label_Value"));
		Game.Play("touch SceneUI_Popup_Game/UIMsgBox/Button_Click");
		Assert.False(Shown("SceneUI_Popup_Game/UIMsgBox"));
	}

	[Fact]
	public void TheSettingSwitchesToKoreanAndRestartsAtTheLogo()
	{
		Game.ToLobby();
		Game.Play("touch " + Lobby + "/Button_Menu", "touch " + Menu + "/Button_Setting");
		// The second item of the language list is used as the Korean entry.
		string korean = Game.Find<UIPopupList>("SceneUI_View/Setting/Language/PopupList").items[1];
		Game.Play("pick SceneUI_View/Setting/Language/PopupList = " + korean, "touch SceneUI_View/Setting/Button_Cancel");
		// Cancel closes the settings without applying the pick, so the language stays English.
		Assert.True(Shown(Menu) && !Shown("SceneUI_View/Setting"));
		Assert.Equal(PlayerManager.Language.English, Singleton<PlayerManager>.Instance._CurLanguage);
		Game.Play("touch " + Menu + "/Button_Setting");
		Game.Play("pick SceneUI_View/Setting/Language/PopupList = " + korean, "touch SceneUI_View/Setting/Button_Apply");
		// Applying shows a message box, and its button restarts the game at Main with the label in
		// Korean.
		Game.Play("touch SceneUI_Popup_Game/UIMsgBox/Button_Click", "wait 0.5");
		Assert.Equal(PlayerManager.Language.Korean, Singleton<PlayerManager>.Instance._CurLanguage);
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal("시작", Game.Text("SceneUI_View_Main/ViewMainMenu/ViewMainMenuBtnLayout/ImageLabelButton_Start/Label"));
	}

	[Theory]
	[InlineData("Button_Review")]
	[InlineData("Button_Invite")]
	public void ARewardButtonAsksThenGrantsGoldOnceOnTheReturnAndOfflineSaysSo(string button)
	{
		Game.ToLobby();
		// The invite button is shown only in Korean.
		Singleton<PlayerManager>.Instance._CurLanguage = PlayerManager.Language.Korean;
		// Offline, the button only shows a message.
		Game.Play("touch " + Lobby + "/Button_Menu", "net off", "touch " + Menu + "/" + button);
		Assert.NotNull(GameObject.Find("SceneUI_Popup_Game/UIMsgBox/Label_Text"));
		Game.Play("touch SceneUI_Popup_Game/UIMsgBox/Button_Click", "net on", "touch " + Menu + "/" + button);
		Assert.NotNull(GameObject.Find("SceneUI_MsgBox/UIMsgBox/Button_Click"));
		// Online, the button first asks through a system message box. Losing and regaining focus
		// after the answer counts as the return that grants 1000 gold.
		Game.Play("touch SceneUI_MsgBox/UIMsgBox/Button_Click", "focus off", "focus on", "wait 0.1");
		Assert.Equal(1000, Singleton<PlayerManager>.Instance.GetGold());
		Assert.Equal("1000", Game.Text(Menu + "/Profile/Label_Gold"));
		Game.Play("touch " + Menu + "/" + button, "focus off", "focus on", "wait 0.1");
		// A second press and return grant nothing more, so the gold stays at 1000.
		Assert.Equal(1000, Singleton<PlayerManager>.Instance.GetGold());
	}
}
