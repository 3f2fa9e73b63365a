/*
 * Drives the menu screen that shows the selected character's face, name, gold and best distance.
 * Its buttons lead to the item store, the settings, the character store, the lobby or the in-game
 * scene, and two of them switch background music and effects. Awake finds every child widget by
 * path, sets the localized labels and wires the click handlers; Start hides the invite button for
 * non-Korean players and subscribes to gold changes; Enter fills in the profile. The review and
 * invite buttons raise a pending flag, and OnApplicationFocus turns that flag into a one-time
 * 1000-gold reward, recorded in PlayerManager.
 */
using UnityEngine;
using System.Collections;

namespace UI {
	public class GameMenu : UIBase {
		/// <summary>
		/// Labels that SetSoundText and SetBgmText rewrite on every toggle: base text 32 or 31,
		/// then a space and an on/off suffix.
		/// </summary>
		UILabel _soundText;
		UILabel _bgmText;
		UILabel _name;
		UILabel _gold;
		UILabel _dist;
		UISprite _pic;

		/// <summary>
		/// Both flags start true and only these buttons change them, so Awake always labels the
		/// toggles with the index-34 suffix.
		/// </summary>
		bool _isSoundOn = true;
		bool _isBgmOn = true;

		/// <summary>
		/// Set when the review or invite confirmation box is opened for a player not yet rewarded;
		/// OnApplicationFocus reads them to decide whether to pay out.
		/// </summary>
		bool isReviewPressed = false;
		bool isInvited = false;
		/// <summary>
		/// Static hook run by OnInviteOK; it starts as an empty delegate, so calling it with no
		/// subscriber does nothing.
		/// </summary>
		public static System.Action _OnInvite = delegate { };

		protected override void Awake() {
			base.Awake();

			// review
			UIButton review = transform.Find("Button_Review").GetComponent<UIButton>();
			UILabel reviewLabel = transform.Find("Button_Review/Label").GetComponent<UILabel>();
			// Every label text in Awake comes from the shared StringTable by integer index, so the
			// language follows the loaded table.
			reviewLabel.text = Singleton<StringTable>.Instance[30];
			EventDelegate.Add(review.onClick, OnReview);

			// callFriends
			UIButton invite = transform.Find("Button_Invite").GetComponent<UIButton>();
			UILabel inviteLabel = transform.Find("Button_Invite/Label").GetComponent<UILabel>();
			inviteLabel.text = Singleton<StringTable>.Instance[35];

			// bgm
			UIButton bgm = transform.Find("Button_Bgm").GetComponent<UIButton>();
			_bgmText = transform.Find("Button_Bgm/Label").GetComponent<UILabel>();
			_bgmText.text = Singleton<StringTable>.Instance[31];

			// prev
			UIButton prev = transform.Find("Button_Prev").GetComponent<UIButton>();
			UILabel prevLabel = transform.Find("Button_Prev/Label").GetComponent<UILabel>();
			prevLabel.text = Singleton<StringTable>.Instance[3];

			// start
			UIButton start = transform.Find("Button_Start").GetComponent<UIButton>();
			UILabel startLabel = transform.Find("Button_Start/Label").GetComponent<UILabel>();
			startLabel.text = Singleton<StringTable>.Instance[2];
			// The start button is hidden but still wired to OnStart below, so that handler runs
			// only if something re-activates the button.
			start.gameObject.SetActive(false);

			// sound
			UIButton sound = transform.Find("Button_Sound").GetComponent<UIButton>();
			_soundText = transform.Find("Button_Sound/Label").GetComponent<UILabel>();
			_soundText.text = Singleton<StringTable>.Instance[32];

			// name
			_name = transform.Find("Profile/Label_Name").GetComponent<UILabel>();
			// gold
			_gold = transform.Find("Profile/Label_Gold").GetComponent<UILabel>();
			// pic
			_pic = transform.Find("Profile/Sprite_Profile").GetComponent<UISprite>();
			// dist
			_dist = transform.Find("Profile/Label_MaxDist").GetComponent<UILabel>();

			// Item
			UIButton item = transform.Find("Button_Item").GetComponent<UIButton>();
			UILabel itemLabel = transform.Find("Button_Item/Label").GetComponent<UILabel>();
			itemLabel.text = Singleton<StringTable>.Instance[58];

			// Setting
			UIButton setting = transform.Find("Button_Setting").GetComponent<UIButton>();
			UILabel settingLabel = transform.Find("Button_Setting/Label").GetComponent<UILabel>();
			settingLabel.text = Singleton<StringTable>.Instance[28];


			// 캐릭터 스토어로 이동
			UIButton profile = transform.Find("Profile").GetComponent<UIButton>();
			// The Profile root is itself a button, and clicking the portrait area opens the
			// character store.
			EventDelegate.Add(profile.onClick, OnProfile);

			// 버튼
			EventDelegate.Add(review.onClick, OnReview);
			EventDelegate.Add(invite.onClick, OnInvite);
			EventDelegate.Add(bgm.onClick, OnBgm);
			EventDelegate.Add(prev.onClick, OnPrev);
			EventDelegate.Add(start.onClick, OnStart);
			EventDelegate.Add(sound.onClick, OnSound);
			EventDelegate.Add(item.onClick, OnItem);
			EventDelegate.Add(setting.onClick, OnSetting);

			// Text only change
			SetBgmText();
			SetSoundText();
		}

		protected override void Start() {
			base.Start();
			// 친구초대 버튼을 한국어 아닐 때 안보이게
			if (Singleton<PlayerManager>.Instance._CurLanguage != PlayerManager.Language.Korean) {
				this.transform.Find("Button_Invite").gameObject.SetActive(false);
			}
			// Keeps the gold label in step with any later AddGold call, for example the review
			// reward or purchases in the store.
			Singleton<PlayerManager>.Instance._OnCurGold += OnGoldChanges;
		}

		public override void Enter(object o) {
			base.Enter(o);
			// Re-reads the selected character on each entry, so a change made in the character
			// store shows on return.
			SetInfo(Singleton<PlayerManager>.Instance.GetSelectCharID());
		}

		protected override Target GetCurTarget() {
			return Target.GameMenu;
		}

		/// <summary>
		/// Unity calls this on both gain and loss of focus, and focusStatus is not checked. With no
		/// network it does nothing. Example: an unrewarded player confirms the review, the store
		/// page opens, and on the next focus event IsRecommended is false, so the flag is recorded
		/// and the reward is started; on a later event IsRecommended is true and the pending flag
		/// is cleared.
		/// </summary>
		void OnApplicationFocus(bool focusStatus) {
			if (Application.internetReachability == NetworkReachability.NotReachable)
				return;

			if (isReviewPressed) {
				if (Singleton<PlayerManager>.Instance.IsRecommended()) {
					isReviewPressed = false;
					// This return leaves the whole method, so the invite check below is skipped on
					// this call.
					return;
				}

				// give reward
				Singleton<PlayerManager>.Instance.SetRecommed(true);
				// The coroutine is started by its method name as a string, so renaming
				// OnGiveReward requires changing this string too.
				StartCoroutine("OnGiveReward");
			}

			if (isInvited) {
				if (Singleton<PlayerManager>.Instance.IsInvited()) {
					isInvited = false;
					return;
				}

				// give reward
				Singleton<PlayerManager>.Instance.SetInvited(true);
				StartCoroutine("OnGiveReward");
			}
		}

		IEnumerator OnGiveReward() {
			// Waits until the end of the frame before showing the reward box and adding the gold.
			yield return new WaitForEndOfFrame();
			GiveReward(1000);
		}

		void OnItem() {
			Sound.Manager.Play(Sound.Effect.Button);

			// 상점 UI 열기
			Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.GamePopup, Target.ItemStore);

			// 게임 메뉴 닫기
			Singleton<UIManager>.Instance.CloseUI(Target.GameMenu);
		}

		void OnSetting() {
			Sound.Manager.Play(Sound.Effect.Button);
			Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.View, Target.Setting);
			Singleton<UIManager>.Instance.CloseUI(Target.GameMenu);
		}

		/// <summary>
		/// Offline, it only shows a notice. If the review reward has not been granted, it shows a
		/// confirmation whose button runs OnOK and sets the pending flag; otherwise it opens the
		/// store page at once, and no reward can follow.
		/// </summary>
		void OnReview() {

			Sound.Manager.Play(Sound.Effect.Button);

			// 인터넷 연결 안 됨
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				var no_internet = new MsgBox.Data(
					Singleton<StringTable>.Instance[2012],
					Singleton<StringTable>.Instance[1],
					delegate { });
				Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.GamePopup, Target.UIMsgBox, no_internet);
				return;
			}

			// 리뷰하지 않았다면
			if (!Singleton<PlayerManager>.Instance.IsRecommended()) {
				var review = new MsgBox.Data(
					Singleton<StringTable>.Instance[102],
					Singleton<StringTable>.Instance[1],
					OnOK);
				Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.MsgBox, Target.UIMsgBox, review);
				// The flag is set as soon as the box opens, before the player confirms; the reward
				// depends only on a later focus event.
				isReviewPressed = true;
			}
			else {
				OnOK();
			}
		}

		/// <summary>
		/// Mirrors OnReview, using the invite record, string 103 and OnInviteOK.
		/// </summary>
		void OnInvite() {
			Sound.Manager.Play(Sound.Effect.Button);

			// 인터넷 연결 안 됨
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				var no_internet = new MsgBox.Data(
					Singleton<StringTable>.Instance[2012],
					Singleton<StringTable>.Instance[1],
					delegate { });
				Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.GamePopup, Target.UIMsgBox, no_internet);
				return;
			}

			// 초대하지 않았다면
			if (!Singleton<PlayerManager>.Instance.IsInvited()) {
				var invite = new MsgBox.Data(
					Singleton<StringTable>.Instance[103],
					Singleton<StringTable>.Instance[1],
					OnInviteOK);
				Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.MsgBox, Target.UIMsgBox, invite);
				isInvited = true;
			}
			else {
				OnInviteOK();
			}
		}

		void OnInviteOK() {
			// Whatever subscribed to the static hook performs the actual invitation.
			GameMenu._OnInvite();
		}
		
		void OnOK() {
			Sound.Manager.Play(Sound.Effect.Button);
			// Leaves the app for the store page; the focus change this causes is what
			// OnApplicationFocus reacts to.
			Application.OpenURL("market://details?id=com.SolsaLor.LolRun");
		}

		void OnBgm() {
			Sound.Manager.Play(Sound.Effect.Button);
			// The BGM button calls EnableSound and the sound button calls EnableEffect; each label
			// follows its own flag.
			_isBgmOn = !_isBgmOn;
			Sound.Manager.EnableSound(_isBgmOn);
			SetBgmText();
		}

		void OnSound() {
			Sound.Manager.Play(Sound.Effect.Button);
			_isSoundOn = !_isSoundOn;
			// Sound effects follow _isSoundOn through EnableEffect, separately from the BGM flag.
			Sound.Manager.EnableEffect(_isSoundOn);
			SetSoundText();
		}

		void SetSoundText() {
			// Off appends text 33 and on appends text 34, e.g. _isSoundOn false gives table[32] +
			// " " + table[33].
			if (!_isSoundOn) {
				_soundText.text = Singleton<StringTable>.Instance[32] + " "
					+ Singleton<StringTable>.Instance[33];
			}
			else {
				_soundText.text = Singleton<StringTable>.Instance[32] + " "
					+ Singleton<StringTable>.Instance[34];
			}
		}

		void SetBgmText() {
			// Same pattern as SetSoundText, built on base text 31.
			if (!_isBgmOn) {
				_bgmText.text = Singleton<StringTable>.Instance[31] + " "
					+ Singleton<StringTable>.Instance[33];
			}
			else {
				_bgmText.text = Singleton<StringTable>.Instance[31] + " "
					+ Singleton<StringTable>.Instance[34];
			}
		}

		// 캐릭터 상점으로 이동
		void OnProfile() {
			Sound.Manager.Play(Sound.Effect.Button);
			// Opened on the View layer, and the menu closes itself right after.
			Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.View, Target.CharStore);
			Singleton<UIManager>.Instance.CloseUI(Target.GameMenu);

		}

		void OnPrev() {
			Sound.Manager.Play(Sound.Effect.Button);
			Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.View, Target.LobbyMenu);
			// Close is UIBase's own close, used here where the other handlers call
			// CloseUI(Target.GameMenu).
			Close();
		}

		void OnStart() {
			Sound.Manager.Play(Sound.Effect.Button);
			Scene.Manager.Instance.ChangeScene(Scene.Type.Ingame);
		}

		public void SetInfo(int id) {
			// Follows a chain of lookups: character row, then its face atlas id, then the atlas
			// row, then the UIAtlas by name, then the sprite name. Gold and distance come from
			// PlayerManager, not from the character.
			Table.CharacterData d = Table.Character.Find(id);
			Table.AtlasData atlasData = Singleton<Table.Atlas>.Instance.Find(d._FaceAtlasID);
			UIAtlas atlas = Atlas.GetAtlas(atlasData._AtlasName);
			_pic.atlas = atlas;
			_pic.spriteName = atlasData._SpriteName;
			_name.text = Singleton<StringTable>.Instance[d._NameStrID];
			_gold.text = Singleton<PlayerManager>.Instance.GetGold().ToString();
			_dist.text = Singleton<PlayerManager>.Instance.GetMaxDist().ToString();
		}

		// 보상 지급
		void GiveReward(int gold) {
			MsgBox.Data data = new MsgBox.Data(
				Singleton<StringTable>.Instance[2011],
				Singleton<StringTable>.Instance[1],
				delegate { });
			Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.GamePopup, Target.UIMsgBox, data);
			Singleton<PlayerManager>.Instance.AddGold(gold);
		}

		void OnGoldChanges(int gold) {
			// The label is emptied and then set from the value the event passes, not re-read from
			// PlayerManager.
			_gold.text = string.Empty;
			_gold.text = gold.ToString();
		}
	}
}
