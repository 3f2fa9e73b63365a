/*
 * Drives the stat upgrade store for speed, coin and time. Start finds labels and buttons through
 * path arrays indexed by enums, loads one Table.StatBase per stat by enum name, reads the saved
 * levels from PlayerManager and shows the prices. A purchase gets the price from
 * CalNextStatGoldRequired, which fails once the stat is maxed, and checks it against _curGold. It
 * then raises and saves the level and subtracts the price with a negative AddGold; OnGoldChanges
 * keeps _curGold and the gold label current.
 */
using UnityEngine;

namespace UI {
	public class ItemStore : UIBase {
		/// <summary>
		/// Indexes _ArrButton and _buttons, so its order must match the path array.
		/// </summary>
		enum EnumButton {
			SPEED,
			COIN,
			TIME,
			PREV,
			MAX
		}

		/// <summary>
		/// Indexes _ArrValue and _values; the COIN entries point at the "StatValue" paths.
		/// </summary>
		enum EnumValue {
			SPEED,
			COIN,
			TIME,
			GOLD,
			BTN_SPPED,
			BTN_COIN,
			BTN_TIME,
			BTN_PREV,
			MAX
		}

		/// <summary>
		/// Ordered like EnumStat, so CalNextStatGoldRequired can index _savedData with (int)stat.
		/// </summary>
		enum EnumSavedData {
			SPEED,
			COIN,
			TIME,
			MAX
		}

		/// <summary>
		/// Each name is passed through ToString to the StatBase constructor, so renaming a member
		/// changes which table loads.
		/// </summary>
		enum EnumStat {
			StatSpeed,
			StatCoin,
			StatTime,
			MAX
		}

		string[] _ArrValue = {
			"StatSpeed/Label_Value",
			"StatValue/Label_Value",
			"StatTime/Label_Value",
			"Gold/Label",
			"StatSpeed/ButtonUp/Label",
			"StatValue/ButtonUp/Label",
			"StatTime/ButtonUp/Label",
			"Button_Prev/Label"
		};

		string[] _ArrButton = {
			"StatSpeed/ButtonUp",
			"StatValue/ButtonUp",
			"StatTime/ButtonUp",
			"Button_Prev",
		};

		/// <summary>
		/// Current level of each stat, raised by one on each purchase.
		/// </summary>
		int[] _savedData;

		UILabel[] _values;
		UIButton[] _buttons;
		Table.StatBase[] _statTB;
		int _curGold;

		protected override Target GetCurTarget() {
			return Target.ItemStore;
		}

		void Start() {
			// 타이틀 텍스트
			var value = transform.Find("StatValue/Label_Title").GetComponent<UILabel>();
			value.text = Singleton<StringTable>.Instance[56];

			var time = transform.Find("StatTime/Label_Title").GetComponent<UILabel>();
			time.text = Singleton<StringTable>.Instance[55];

			var speed = transform.Find("StatSpeed/Label_Title").GetComponent<UILabel>();
			speed.text = Singleton<StringTable>.Instance[54];

			// 벨류 라벨 적용
			_values = new UILabel[(int)EnumValue.MAX];
			for(int i=0; i< (int)EnumValue.MAX; i++) {
				_values[i] = this.transform.Find(_ArrValue[i]).GetComponent<UILabel>();
			}

			// 버튼 적용
			_buttons = new UIButton[(int)EnumButton.MAX];
			for(int i=0; i<(int)EnumButton.MAX; i++) {
				_buttons[i] = this.transform.Find(_ArrButton[i]).GetComponent<UIButton>();
			}

			// 테이블 로드
			_statTB = new Table.StatBase[(int)EnumStat.MAX];
			// Walks the stats in enum order up to MAX, building one table per stat.
			for(EnumStat i=EnumStat.StatSpeed, max=EnumStat.MAX;
				i<max;
				i++) 
			{
				_statTB[(int)i] = new Table.StatBase(i.ToString());
			}

			// 벨류에 데이터 값 출력을 위해 로드
			// 0 속도, 1 코인,
			_savedData = new int[(int)EnumSavedData.MAX];
			_savedData[(int)EnumSavedData.SPEED] = Singleton<PlayerManager>.Instance.GetStatInvincibleSpeed();
			_savedData[(int)EnumSavedData.COIN] = Singleton<PlayerManager>.Instance.GetStatCoin();
			_savedData[(int)EnumSavedData.TIME] = Singleton<PlayerManager>.Instance.GetStatInvincibleTime();

			//UI 버튼매핑
			EventDelegate.Set(_buttons[(int)EnumButton.SPEED].onClick, OnSpeed);
			EventDelegate.Set(_buttons[(int)EnumButton.COIN].onClick, OnCoin);
			EventDelegate.Set(_buttons[(int)EnumButton.TIME].onClick, OnTime);
			EventDelegate.Set(_buttons[(int)EnumButton.PREV].onClick, OnPrev);

			// 벨류 보여주기
			_values[(int)EnumValue.SPEED].text = _savedData[(int)EnumSavedData.SPEED].ToString();
			_values[(int)EnumValue.COIN].text = _savedData[(int)EnumSavedData.COIN].ToString();
			_values[(int)EnumValue.TIME].text = _savedData[(int)EnumSavedData.TIME].ToString();
			_values[(int)EnumValue.BTN_PREV].text = Singleton<StringTable>.Instance[3];

			_curGold = Singleton<PlayerManager>.Instance.GetGold();
			_values[(int)EnumValue.GOLD].text = _curGold.ToString();

			Singleton<PlayerManager>.Instance._OnCurGold += OnGoldChanges;

			_curGold = Singleton<PlayerManager>.Instance.GetGold();

			// Runs last, because it reads both _savedData and _values.
			InitBtnLabel();
		}

		/// <summary>
		/// Only refreshes the price labels, with no message box; the out values are discarded.
		/// </summary>
		void InitBtnLabel() {
			int tmp;
			CalNextStatGoldRequired(EnumStat.StatCoin, out tmp, false);
			CalNextStatGoldRequired(EnumStat.StatSpeed, out tmp, false);
			CalNextStatGoldRequired(EnumStat.StatTime, out tmp, false);
		}

		void OnGoldChanges(int gold) {
			_values[(int)EnumValue.GOLD].text = gold.ToString();
			_curGold = gold;
		}

		// 골드가 부족하지 않는가?
		bool IsGoldEnough(int goldRequired) {
			// 골드가 필요 골드보다 작다면 리턴
			if (_curGold < goldRequired) {
				var msgBox = new MsgBox.Data(
					Singleton<StringTable>.Instance[101], 
					Singleton<StringTable>.Instance[1],
					delegate { });
				Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.GamePopup, Target.UIMsgBox, msgBox);
				return false;
			}
			return true;
		}

		// 다음 스탯을 위해 필요한 골드수 구하기
		// isNotify false: a maxed stat only gets its label, without the message box.
		bool CalNextStatGoldRequired(EnumStat stat, out int goldRequired, bool isNotify = true) {
			// 데이터 수치 추가
			int findValue = _savedData[(int)stat] + 1;
			UILabel label = null;

			switch (stat) {
			case EnumStat.StatSpeed:
				label = _values[(int)EnumValue.BTN_SPPED];
				break;
			case EnumStat.StatCoin:
				label = _values[(int)EnumValue.BTN_COIN];
				break;
			case EnumStat.StatTime:
				label = _values[(int)EnumValue.BTN_TIME];
				break;
			}

			// 최대 찾을 수 있는 개수보다 많다면
			if (findValue > _statTB[(int)stat].Count()) {
				// 메세지 박스
				// 이미 모두 구매
				if (isNotify) {
					var msgBox = new MsgBox.Data(
						Singleton<StringTable>.Instance[2013],
						Singleton<StringTable>.Instance[1],
						delegate { });
					Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.GamePopup, Target.UIMsgBox, msgBox);
				}

				goldRequired = 0;
				if (null != label) {
					label.text = Singleton<StringTable>.Instance[2014];
				}
				return false;
			}

			// 해당 아이템을 찾음
			Table.StatBase.Data data = _statTB[(int)stat].Find(findValue);

			// 골드를 줄여줄 요소를 계산
			goldRequired = data._Gold;

			// 가격 텍스트 변경
			if (null != label) {
				// Text 2015 is a format string that receives the price as {0}.
				label.text = string.Format(Singleton<StringTable>.Instance[2015], data._Gold);
			}
			return true;
		}

		// 계산된 골드를 줄여줌
		// 데이터 값을 변경
		void OnSpeed() {
			Sound.Manager.Play(Sound.Effect.Button);

			int goldRequired;
			if (!CalNextStatGoldRequired(EnumStat.StatSpeed, out goldRequired)) {
				return;
			}
			if (!IsGoldEnough(goldRequired)) {
				return;
			}

			_savedData[(int)EnumSavedData.SPEED]++;
			_values[(int)EnumValue.SPEED].text = _savedData[(int)EnumSavedData.SPEED].ToString();
			Singleton<PlayerManager>.Instance.SaveStatSpeed(_savedData[(int)EnumSavedData.SPEED]);

			// 골드 감소
			Singleton<PlayerManager>.Instance.AddGold(goldRequired * -1);
		}

		void OnCoin() {
			Sound.Manager.Play(Sound.Effect.Button);

			int goldRequired;
			if (!CalNextStatGoldRequired(EnumStat.StatCoin, out goldRequired)) {
				return;
			}
			if (!IsGoldEnough(goldRequired)) {
				return;
			}

			_savedData[(int)EnumSavedData.COIN]++;
			_values[(int)EnumValue.COIN].text = _savedData[(int)EnumSavedData.COIN].ToString();
			Singleton<PlayerManager>.Instance.SaveStatCoin(_savedData[(int)EnumSavedData.COIN]);

			// 골드 감소
			Singleton<PlayerManager>.Instance.AddGold(goldRequired * -1);
		}

		void OnTime() {
			Sound.Manager.Play(Sound.Effect.Button);

			int goldRequired;
			if (!CalNextStatGoldRequired(EnumStat.StatTime, out goldRequired)) {
				return;
			}
			if (!IsGoldEnough(goldRequired)) {
				return;
			}

			_savedData[(int)EnumSavedData.TIME]++;
			_values[(int)EnumValue.TIME].text = _savedData[(int)EnumSavedData.TIME].ToString();
			Singleton<PlayerManager>.Instance.SaveStatInvincibleTime(_savedData[(int)EnumSavedData.TIME]);

			// 골드 감소
			Singleton<PlayerManager>.Instance.AddGold(goldRequired * -1);
		}

		void OnPrev() {
			Sound.Manager.Play(Sound.Effect.Button);
			// 거실
			Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.View, Target.GameMenu);

			// 상점 닫기
			Singleton<UIManager>.Instance.CloseUI(Target.ItemStore);
		}
	}
}
