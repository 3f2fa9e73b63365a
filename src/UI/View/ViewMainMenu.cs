/*
 * Connects main menu touch messages to handlers that leave the menu. Listeners are added in Awake
 * and removed with the same method groups in Destroy, so any handler added in one needs a matching
 * line in the other.
 */
using UnityEngine;
using UI.Message;
using UI;

namespace UI.View
{
    /// <summary>
    /// Main menu entity: start enters the game scene, menu opens the game menu view.
    /// </summary>
    public class ViewMainMenu : ViewEntity
    {
        protected override void Awake()
        {
            base.Awake();

            AddListener(Type.Touch_Button, OnStart);
            AddListener(Type.Touch_Menu, OnMenu);
        }

        protected override void Destroy()
        {
            RemoveListener(Type.Touch_Button, OnStart);
            RemoveListener(Type.Touch_Menu, OnMenu);

            base.Destroy();
        }

        private void OnStart(Telegram t)
        {
            global::Scene.Manager.Instance.ChangeScene(global::Scene.Type.Ingame);
        }

        private void OnMenu(Telegram t)
        {
            // Unlike the start handler, this keeps the current scene and opens the game menu
            // through UIManager on the view layer.
            Singleton<UIManager>.Instance.OpenUI(DepthManager.EnumLayer.View, Target.GameMenu);
        }

        [System.Obsolete("Popup TEST, Not used anymore.", false)]
        private void OnTest(Telegram telegram)
        {
            SendMsgToPopup("SceneUI_Popup_Game", "MsgBox", Type.OpenPopup, "Hello");
        }
    }
}
