/*
 * View entity that shows the player's gold: it reads PlayerManager's gold once in Start and again
 * on each Refresh message, and passes the value to its info layout.
 */
using UnityEngine;

namespace UI.View
{
    public class UserState : ViewEntity
    {
        private UserStateInfoLayout _info = null;

        protected override void Awake()
        {
            base.Awake();

            _info = this.GetLayout<UserStateInfoLayout>("UserStateInfoLayout");

            AddListener(Message.Type.Refresh, OnRefresh);
        }

        protected override void Start()
        {
            base.Start();

            // OnRefresh ignores its telegram, so null is enough for the first fill.
            OnRefresh(null);
        }

        protected override void Destroy()
        {
            _info = null;

            base.Destroy();
        }

        private void OnRefresh(Message.Telegram tel)
        {
            SetGold(Singleton<PlayerManager>.Instance.GetGold());
        }

        private void SetGold(int gold)
        {
            _info.SetGold(gold);
        }
    }
}
