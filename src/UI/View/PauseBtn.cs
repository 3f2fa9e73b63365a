/*
 * Layout that hooks the ImageLabelButton_Pause widget and turns its click into a Touch_Pause
 * telegram posted to the parent.
 */
using UnityEngine;
using UI.Message;

namespace UI.View
{
    public class PauseBtn : UILayout
    {
        private UIObjectImageLabelButton _pause = null;

        protected override void Awake()
        {
            base.Awake();

            //-- pause button
            _pause = this.GetWidget<UIObjectImageLabelButton>("ImageLabelButton_Pause");
            _pause.Callback.onClick = OnPause;
        }

        protected override void OnDestroy()
        {
            _pause = null;

            base.OnDestroy();
        }

        private void OnPause()
        {
            // Handled by a Touch_Pause listener such as Pause, which opens the pause menu.
            _Parent.PostMsg(new Telegram(Type.Touch_Pause,null));
        }
    }
}
