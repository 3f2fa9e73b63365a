/*
 * Death panel offering Continue, Retry and Lobby. Continue needs a network connection: offline it
 * opens a message box whose button does nothing, online it asks InAppAdsManager to show a video ad
 * tagged PLAY_CONTINUE. When a video ad completes, the static onVideoAdsComplete event reaches
 * OnVideoAdsComplete, which closes this panel. Retry and Lobby write Scene.Ingame._curState and
 * load the Ingame scene.
 */
using UnityEngine;

namespace UI
{
    public class PlayerDie : UIBase
    {
        private UIButton _con = null;
        private UIButton _lobby = null;

        protected override void Awake()
        {
            base.Awake();

            _con = transform.Find("Button_Continue").GetComponent<UIButton>();
            _lobby = transform.Find("Button_Lobby").GetComponent<UIButton>();

            UILabel _conText = transform.Find("Button_Continue/Label").GetComponent<UILabel>();
            UILabel _lobbyText = transform.Find("Button_Lobby/Label").GetComponent<UILabel>();

            _conText.text = StringTable.Instance[6];
            _lobbyText.text = StringTable.Instance[7];

            UIButton _retry = transform.Find("Button_Retry").GetComponent<UIButton>();
            UILabel _retryText = transform.Find("Button_Retry/Label").GetComponent<UILabel>();

            _retryText.text = StringTable.Instance[10];

            EventDelegate.Add(_retry.onClick, OnRetry);
            EventDelegate.Add(_con.onClick, OnContinue);
            EventDelegate.Add(_lobby.onClick, OnLobby);
        }

        protected override void Start()
        {
            base.Start();
            // Subscribed in Start and removed in OnDestroy, so the static event holds this handler
            // only while the panel exists.
            InAppAdsManager.onVideoAdsComplete += OnVideoAdsComplete;
        }

        protected override void OnDestroy()
        {
            InAppAdsManager.onVideoAdsComplete -= OnVideoAdsComplete;
            base.OnDestroy();
        }

        protected override Target GetCurTarget()
        {
            return Target.PlayerDie;
        }

        private void OnContinue()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                // The message box callback is an empty delegate, so dismissing it leaves the death
                // panel as it was.
                MsgBox.Data msgbox = new MsgBox.Data(StringTable.Instance[2012], StringTable.Instance[1], delegate () { });
                UIManager.Instance.OpenUI(DepthManager.EnumLayer.GamePopup, Target.UIMsgBox, msgbox);
            }
            else
            {
                InAppAdsManager.OnShowVideoAds(InAppAdsManager.ADS_SHOW_STATE.PLAY_CONTINUE);
            }
        }
        private void OnVideoAdsComplete(InAppAdsManager.ADS_SHOW_STATE adsShowState)
        {
            // Closes the panel whatever adsShowState the event reports, including states other
            // than PLAY_CONTINUE.
            UIManager.Instance.CloseUI(Target.PlayerDie);
        }
        private void OnLobby()
        {
            Scene.Ingame._curState = Scene.Ingame.EnumState.Lobby;
            Scene.Manager.Instance.ChangeScene(Scene.Type.Ingame);
        }
        private void OnRetry()
        {
            // Same scene load as OnLobby; only the state written beforehand differs.
            Scene.Ingame._curState = Scene.Ingame.EnumState.Game;
            Scene.Manager.Instance.ChangeScene(Scene.Type.Ingame);
        }
    }

}
