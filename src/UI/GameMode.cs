/*
 * Drives the mode-selection screen. Each of the three buttons stores its mode in the static _MODE
 * and enters the game through GoToIngame. That method closes this screen and opens the HUD, then
 * either shows the Talk popup for a player who has not read the dialogue or starts the game at
 * once. Both paths set the in-game state to Game.
 */
using UnityEngine;

namespace UI {
	public class GameMode : UIBase {

		// UI 초기화
		UIButton _mode0;
		UIButton _mode1;
		UIButton _mode2;
		UIButton _prev;
		/// <summary>
		/// Last chosen mode, read by OnQueueFinished when it asks GameController to start.
		/// </summary>
		public static Define.GAME_MODE _MODE;

		protected override void Awake() {
			base.Awake();

			_mode0 = transform.Find("Button_Mode0").GetComponent<UIButton>();
			_mode1 = transform.Find("Button_Mode1").GetComponent<UIButton>();
			_mode2 = transform.Find("Button_Mode2").GetComponent<UIButton>();
			_prev = transform.Find("Button_Prev").GetComponent<UIButton>();

			EventDelegate.Add(_mode0.onClick, OnMode0);
			EventDelegate.Add(_mode1.onClick, OnMode1);
			EventDelegate.Add(_mode2.onClick, OnMode2);
			EventDelegate.Add(_prev.onClick, OnPrev);

			// Description Text 초기화
			UILabel mode0Label = transform.Find("Button_Mode0/Label").GetComponent<UILabel>();
			UILabel mode1Label = transform.Find("Button_Mode1/Label").GetComponent<UILabel>();
			UILabel mode2Label = transform.Find("Button_Mode2/Label").GetComponent<UILabel>();
			UILabel prevLabel = transform.Find("Button_Prev/Label").GetComponent<UILabel>();

			mode0Label.text = Singleton<StringTable>.Instance[21];
			mode1Label.text = Singleton<StringTable>.Instance[22];
			mode2Label.text = Singleton<StringTable>.Instance[23];
			prevLabel.text = Singleton<StringTable>.Instance[3];
		}

		protected override Target GetCurTarget() {
			return Target.GameMode;
		}
		
		void OnMode0() {
			GoToIngame(Define.GAME_MODE.CLASSIC);
		}

		void OnMode1() {
			GoToIngame(Define.GAME_MODE.DIZZY_MAZE);
		}

		void OnMode2() {
			GoToIngame(Define.GAME_MODE.SPEED_RACER);
		}

		void OnPrev() {
			Sound.Manager.Play(Sound.Effect.Button);
			// Closes this view before opening the lobby, the reverse of the order GameMenu uses.
			Singleton<UIManager>.Instance.CloseUI(Target.GameMode);
			Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.View, Target.LobbyMenu);
		}

		void GoToIngame(Define.GAME_MODE mode) {
			Sound.Manager.Play(Sound.Effect.Button);
			_MODE = mode;
			Singleton<UIManager>.Instance.CloseUI(Target.GameMode);
			Singleton<UIManager>.Instance.OpenUIHUD(DepthManager.EnumLayer.View, Target.GameHUD);

			// 대화를 이미 읽었는지 확인
			if (!Singleton<PlayerManager>.Instance.GetTalk()) {
				// 대화 읽기
				Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.GamePopup, Target.Talk, 0);
			}
			else {
				OnQueueFinished();
				// Starts the game immediately once the dialogue has already been read.
				Scene.Ingame._OnGame();
			}
			// Runs after either branch, so the state is Game even while the Talk popup is still
			// showing.
			Scene.Ingame._curState = Scene.Ingame.EnumState.Game;
		}

		/// <summary>
		/// Order of the start sequence: request the game with _MODE, close Talk, stop the lobby
		/// music, then play the line for the current language.
		/// </summary>
		void OnQueueFinished() {
			// 게임 시작
			GameController.RequestStartGame(_MODE);

			// 대화 UI 삭제
			Singleton<UIManager>.Instance.CloseUI(Target.Talk);

			// 배경음 삭제
			Sound.Manager.Stop(Sound.Name.LobbyBG);

			// 바인 대사
			if (Singleton<PlayerManager>.Instance._CurLanguage == PlayerManager.Language.Korean) {
				Sound.Manager.Play(Sound.Name.VayneTalk_Kor);
			}
			else {
				Sound.Manager.Play(Sound.Name.VayneTalk_Eng);
			}
		}
	}
}
