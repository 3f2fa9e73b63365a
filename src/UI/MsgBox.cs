/*
 * Drives a single-button message box. Callers build a Data with the content, button text, callback
 * and an optional keep-open flag, then pass it to OpenUI. Enter casts the object to Data, fills
 * both labels and binds OnOK; OnOK runs the callback and closes the box unless _IsKeepOpen is set.
 */
using UnityEngine;

namespace UI {
	public class MsgBox : UIBase {
		UIButton _btn;
		UILabel _con;
		UILabel _btnText;
		MsgBox.Data _data;

		protected override void Awake() {
			base.Awake();
			_btn = transform.Find("Button_Click").GetComponent<UIButton>();
			_con = transform.Find("Label_Text").GetComponent<UILabel>();
			_btnText = transform.Find("Button_Click/Label_TBtn").GetComponent<UILabel>();
		}

		public override void Enter(object o) {
			base.Enter(o);
			// An object that is not a MsgBox.Data throws InvalidCastException, and a null one
			// throws when unboxed.
			_data = (Data)o;

			_con.text = _data._Content;
			_btnText.text = _data._BtnText;

			// Set replaces the previous handler, so reopening the box does not stack OnOK calls.
			EventDelegate.Set(_btn.onClick, OnOK);
		}

		void OnOK() {
			// 전달받은 델리게이트 실행
			_data._OnAction();

			// 유지여부
			if (!_data._IsKeepOpen) 
				Singleton<UIManager>.Instance.CloseUI(Target.UIMsgBox);
		}

		protected override Target GetCurTarget() {
			return Target.UIMsgBox;
		}
		/// <summary>
		/// A read-only value type whose three-argument constructor leaves the box closing after the
		/// click.
		/// </summary>
		public struct Data {
			public string _Content { get; private set; }
			public EventDelegate.Callback _OnAction { get; private set; }
			public string _BtnText { get; private set; }
			public bool _IsKeepOpen { get; private set; }

			public Data(string content, string btnText, EventDelegate.Callback onAction) 
			{
				_Content = content;
				_OnAction = onAction;
				_BtnText = btnText;
				_IsKeepOpen = false;
			}
			public Data(string content, string btnText, EventDelegate.Callback onAction, 
				bool isKeepOpen) {
				_Content = content;
				_OnAction = onAction;
				_BtnText = btnText;
				_IsKeepOpen = isKeepOpen;
			}
		}
	}
}
