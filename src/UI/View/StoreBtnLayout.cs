/*
 * Layout for the store's back button: it sets the label from the string table and posts Touch_Prev
 * to the parent, which Store maps to the GameMenu view.
 */
using UnityEngine;
using UI.Message;

namespace UI.View
{
    public class StoreBtnLayout : UILayout
    {
        private UIObjectImageLabelButton _prev = null;

        protected override void Awake()
        {
            base.Awake();

            _prev = this.GetWidget<UIObjectImageLabelButton>("ImageLabelButton_Prev");
            _prev.FindLabel("Label").text = Singleton<StringTable>.Instance[3];
            _prev.Callback.onClick = OnPrev;
        }

        private void OnNext()
        {

        }

        private void OnPrev()
        {
            _Parent.PostMsg(new Telegram(Type.Touch_Prev, null) );
        }
    }
}
