/*
 * Pause panel with Continue, Retry and Lobby buttons whose captions come from StringTable in
 * Awake. Opening and closing fire the static _OnOpen and _OnClose hooks, which outside code can
 * replace to react to pausing. Continue only closes the panel. Retry closes it and Lobby does not;
 * both then set Scene.Ingame._curState before asking the scene manager to load the Ingame scene,
 * so one scene type serves both game and lobby.
 */
using UnityEngine;

namespace UI
{
    public class PauseMenu : UIBase
    {
        private UIButton _con = null;
        private UIButton _retry = null;
        private UIButton _lobby = null;

        /// <summary>
        /// Start as empty lambdas so Enter and Exit can invoke them with nothing assigned.
        /// </summary>
        public static System.Action _OnOpen = () => { };
        public static System.Action _OnClose = () => { };

        protected override void Awake()
        {
            base.Awake();

            _con = transform.Find("Button_Continue").GetComponent<UIButton>();
            _retry = transform.Find("Button_Retry").GetComponent<UIButton>();
            _lobby = transform.Find("Button_Lobby").GetComponent<UIButton>();

            UILabel _conText = transform.Find("Button_Continue/Label").GetComponent<UILabel>();
            UILabel _retryText = transform.Find("Button_Retry/Label").GetComponent<UILabel>();
            UILabel _lobbyText = transform.Find("Button_Lobby/Label").GetComponent<UILabel>();

            _conText.text = StringTable.Instance[14] ;
            _retryText.text = StringTable.Instance[10];
            _lobbyText.text = StringTable.Instance[7];

            EventDelegate.Add(_con.onClick, OnContinue);
            EventDelegate.Add(_retry.onClick, OnRetry);
            EventDelegate.Add(_lobby.onClick, OnLobby);
        }

        public override void Enter(object o)
        {
            base.Enter(o);
             _OnOpen();
        }

        public override void Exit()
        {
            // _OnClose fires before base.Exit, mirroring Enter, where _OnOpen fires after
            // base.Enter.
            _OnClose();
            base.Exit();
        }
        
        protected override Target GetCurTarget()
        {
            return Target.PauseMenu;
        }

        private void OnContinue()
        {
            Sound.Manager.Play(Sound.Effect.Button);
            UIManager.Instance.CloseUI(Target.PauseMenu);
        }
        private void OnRetry()
        {
            Sound.Manager.Play(Sound.Effect.Button);
            UIManager.Instance.CloseUI(Target.PauseMenu);
            Scene.Ingame._curState = Scene.Ingame.EnumState.Game;
            Scene.Manager.Instance.ChangeScene(Scene.Type.Ingame);
        }
        private void OnLobby()
        {
            Sound.Manager.Play(Sound.Effect.Button);
            Scene.Ingame._curState = Scene.Ingame.EnumState.Lobby;
            Scene.Manager.Instance.ChangeScene(Scene.Type.Ingame);
        }
    }

}
