/*
 * Language settings panel built around one popup list with English and Korean entries. Enter fills
 * the list, hooks OnChange and records the language in force at open time. Exit clears the list
 * and unhooks OnChange so the next Enter starts fresh. Every selection change is written straight
 * to PlayerManager, and Apply compares against the recorded language to decide whether to offer a
 * restart through the Logo scene.
 */
using UnityEngine;

namespace UI
{
    public class Setting : UIBase
    {
        protected override Target GetCurTarget()
        {
            return Target.NONE;
        }
                

        UIPopupList _popList = null;

        /// <summary>
        /// The member values are StringTable indices for each language's display name, read through
        /// the (int) casts below.
        /// </summary>
        enum EnumLanguage
        {
            English = 26,
            Korean = 27,
        }

        PlayerManager.Language _curSetLanguage = PlayerManager.Language.NONE;

        string _english;
        string _korean;

        protected override void Awake()
        {
            base.Awake();

            EventDelegate.Add(transform.Find("Button_Cancel").GetComponent<UIButton>().onClick, OnCancel);
            EventDelegate.Add(transform.Find("Button_Apply").GetComponent<UIButton>().onClick, OnApply);

            transform.Find("Button_Cancel/Label").GetComponent<UILabel>().text = StringTable.Instance[3];
            transform.Find("Button_Apply/Label").GetComponent<UILabel>().text = StringTable.Instance[25];
            transform.Find("Language/Label_Language").GetComponent<UILabel>().text = StringTable.Instance[28];

            _english = StringTable.Instance[(int)EnumLanguage.English];
            _korean = StringTable.Instance[(int)EnumLanguage.Korean];

            _popList = transform.Find("Language/PopupList").GetComponent<UIPopupList>();
            // English text is the default; Start replaces it when PlayerManager reports Korean and
            // leaves it for any other language value.
            _popList.value = _english;
        }

        protected override void Start()
        {
            base.Start();

            if (PlayerManager.Language.English == PlayerManager.Instance._CurLanguage)
            {
                _popList.value = _english;
            }
            else if(PlayerManager.Language.Korean == PlayerManager.Instance._CurLanguage)
            {
                _popList.value = _korean;
            }
        }
        public override void Enter(object o)
        {
            base.Enter(o);

            // Items are added on each Enter and cleared in Exit; without that Clear, a second
            // opening would list each language twice.
            _popList.items.Add(StringTable.Instance[(int)EnumLanguage.English]);
            _popList.items.Add(StringTable.Instance[(int)EnumLanguage.Korean]);
            _popList.onChange.Add(new EventDelegate(OnChange));
            _curSetLanguage = PlayerManager.Instance._CurLanguage;
        }

        public override void Exit()
        {
            _popList.items.Clear();
            _popList.onChange.Remove(new EventDelegate(OnChange));
            base.Exit();
        }

        private void OnCancel()
        {
            // Puts the open-time language back; OnChange stores it again.
            _popList.value = PlayerManager.Language.Korean == _curSetLanguage ? _korean : _english;
            // Returns to the game menu after reverting, without closing this panel first.
            UIManager.Instance.OpenUI(DepthManager.EnumLayer.View, Target.GameMenu, null);
        }
        private void OnApply()
        {
            // OnChange has already written the new language to PlayerManager (Cancel puts the
            // open-time one back); Apply only asks to restart when it differs from the open-time value.
            if(_curSetLanguage != PlayerManager.Instance._CurLanguage)
            {
                MsgBox.Data data = new MsgBox.Data(StringTable.Instance[29], string.Empty, OnReboot);
                UIManager.Instance.OpenUI(DepthManager.EnumLayer.GamePopup, Target.UIMsgBox, data);
            }
        }

        private void OnReboot()
        {
            // Reached only from the restart message box that OnApply opens when the language
            // differs.
            Scene.Manager.Instance.ChangeScene(Scene.Type.Logo);
        }

        private void OnChange()
        {
            // Matches by displayed text; a value equal to neither string leaves the stored
            // language unchanged.
            if(_english == _popList.value)
            {
                _popList.value = _english;
                PlayerManager.Instance._CurLanguage = PlayerManager.Language.English;
            }
            else if(_korean == _popList.value)
            {
                _popList.value = _korean;
                PlayerManager.Instance._CurLanguage = PlayerManager.Language.Korean;
            }
        }
    }
}
