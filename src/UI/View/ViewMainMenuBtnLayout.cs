/*
 * Layout for the main menu's start and menu buttons: it labels both from string-table entries and,
 * on click, posts Touch_Button or Touch_Menu to the parent.
 */
using UnityEngine;
using UI.Message;

namespace UI.View
{
    public class ViewMainMenuBtnLayout : UILayout
    {
        private UIObjectImageLabelButton _start = null;
        private UIObjectImageLabelButton _menu = null;

        protected override void Awake()
        {
            base.Awake();

            _start = this.GetWidget<UIObjectImageLabelButton>("ImageLabelButton_Start");
            _menu = this.GetWidget<UIObjectImageLabelButton>("ImageLabelButton_Menu");
            _start.FindLabel("Label").text = Singleton<StringTable>.Instance[2];
            _menu.FindLabel("Label").text = Singleton<StringTable>.Instance[13];
            _start.Callback.onClick = OnStart;
            _menu.Callback.onClick = OnMenu;
        }

        protected override void OnDestroy()
        {
            _start = null;

            base.OnDestroy();
        }

        /// <summary>
        /// Start posts the generic Touch_Button type, so the parent's Touch_Button listener decides
        /// what starting does.
        /// </summary>
        private void OnStart()
        {
            _Parent.PostMsg(new Telegram(Type.Touch_Button, null));
        }

        private void OnMenu()
        {
            _Parent.PostMsg(new Telegram(Type.Touch_Menu, null));
        }
    }
}
