/*
 * Drives the lobby screen, with start, menu and tutorial buttons. Each handler plays the click
 * sound, opens the next screen on the View layer, then closes the lobby.
 */
using UnityEngine;

namespace UI {
	public class LobbyMenu : UIBase {
		UIButton _start;
		UIButton _menu;
		UILabel _title;

		protected override void Awake() {
			base.Awake();
			_start = transform.Find("Button_Start").GetComponent<UIButton>();
			_menu = transform.Find("Button_Menu").GetComponent<UIButton>();

			// 텍스트 출력
			UILabel startLabel = transform.Find("Button_Start/Label").GetComponent<UILabel>();
			UILabel menuLabel = transform.Find("Button_Menu/Label").GetComponent<UILabel>();
			startLabel.text = Singleton<StringTable>.Instance[2];
			menuLabel.text = Singleton<StringTable>.Instance[13];
			_title = transform.Find("Label_Title").GetComponent<UILabel>();
			_title.text = Singleton<StringTable>.Instance[19];

			EventDelegate.Add(_start.onClick, OnStart);
			EventDelegate.Add(_menu.onClick, OnMenu);

			// 튜토리얼용 버튼
			UIButton tuto = transform.Find("Button_Tutorial").GetComponent<UIButton>();
			UILabel tutoLabel = transform.Find("Button_Tutorial/Label").GetComponent<UILabel>();
			tutoLabel.text = Singleton<StringTable>.Instance[2005];
			// The tutorial button is wired like the others, but its handler passes data to the
			// screen it opens.
			EventDelegate.Add(tuto.onClick, OnTutorial);
		}

		protected override Target GetCurTarget() {
			return Target.LobbyMenu;
		}
		void OnStart() {
			Sound.Manager.Play(Sound.Effect.Button);
			Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.View, Target.GameMode);
			// The next screen opens before the lobby closes itself.
			Close();
		}

		void OnMenu() {
			Sound.Manager.Play(Sound.Effect.Button);
			Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.View, Target.GameMenu);
			Close();
		}

		void OnTutorial() {
			Sound.Manager.Play(Sound.Effect.Button);
			// 튜토리얼 열기
			var data = new Tutorial.Data();
			// _isFirst is set false on this path, and the Tutorial screen receives the object as
			// its Enter data.
			data._isFirst = false;
			Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.View, Target.Tutorial, data);
			Close();
		}
	}
}
