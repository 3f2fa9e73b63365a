/*
 * View entity that answers a Touch_Pause message by asking the game popup scene to open the
 * PauseMenu popup with no data.
 */
using UnityEngine;
using UI.Message;

namespace UI.View
{
    public class Pause : ViewEntity
    {
        protected override void Awake()
        {
            base.Awake();

            AddListener(Type.Touch_Pause, OnPause);
        }

        private void OnPause(Telegram telegram)
        {
            SendMsgToPopup("SceneUI_Popup_Game", "PauseMenu", Type.OpenPopup, null);
        }
    }
}
