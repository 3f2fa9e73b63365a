/*
 * Drives the result screen. On Enter it shows the run's distance and gold from Player's static
 * fields and adds that gold to the saved total. Both buttons reload the in-game scene and differ
 * only in the Ingame state set beforehand.
 */
using UnityEngine;

namespace UI {
	public class GameResult : UIBase {
		UILabel _dist;
		UILabel _gold;
		UILabel _score;
		UIButton _again;
		UIButton _lobby;


		protected override void Awake() {
			base.Awake();

			_dist = transform.Find("TEXT/Dist/Label_DistValue").GetComponent<UILabel>();
			_gold = transform.Find("TEXT/Gold/Label_GoldValue").GetComponent<UILabel>();
			_score = transform.Find("TEXT/Score/Label_ScoreValue").GetComponent<UILabel>();

			UILabel dist = transform.Find("TEXT/Dist/Label_Dist").GetComponent<UILabel>();
			UILabel gold = transform.Find("TEXT/Gold/Label_Gold").GetComponent<UILabel>();
			UILabel score = transform.Find("TEXT/Score/Label_Score").GetComponent<UILabel>();
			dist.text = Singleton<StringTable>.Instance[8];
			gold.text = Singleton<StringTable>.Instance[2002];
			score.text = Singleton<StringTable>.Instance[12];

			_again = transform.Find("Button_Again").GetComponent<UIButton>();
			_lobby = transform.Find("Button_Lobby").GetComponent<UIButton>();

			UILabel again = transform.Find("Button_Again/Label").GetComponent<UILabel>();
			UILabel lobby = transform.Find("Button_Lobby/Label").GetComponent<UILabel>();
			again.text = Singleton<StringTable>.Instance[10];
			lobby.text = Singleton<StringTable>.Instance[7];

			EventDelegate.Add(_again.onClick, OnAgain);
			EventDelegate.Add(_lobby.onClick, OnLobby);
		}

		public override void Enter(object o) {
			base.Enter(o);

			// The int cast drops any fraction, e.g. 123.9 shows as "123".
			_dist.text = ((int)Player.moveDistance).ToString();
			_gold.text = Player.getGoldSum.ToString();

			// 골드 저장
			Singleton<PlayerManager>.Instance.AddGold(Player.getGoldSum);
		}

		protected override Target GetCurTarget() {
			return Target.GameResult;
		}

		void OnAgain() {
			// 바로 인게임 씬 리로드
			Scene.Ingame._curState = Scene.Ingame.EnumState.Game;
			Scene.Manager.Instance.ChangeScene(Scene.Type.Ingame);
		}

		void OnLobby() {
			// 바로 인게임으로 떨어져야 함
			Scene.Ingame._curState = Scene.Ingame.EnumState.Lobby;
			Scene.Manager.Instance.ChangeScene(Scene.Type.Ingame);
		}
	}
}
