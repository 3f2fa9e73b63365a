/*
 * Tutorial panel whose layout depends on whether this is a first viewing. Enter shows
 * ButtonComplete and hides ButtonClose when Data._isFirst is set, and does the reverse otherwise,
 * then plays tween group 1 from the start. Either button plays tween group 0. When that tween
 * finishes, Close swaps the panel for the lobby menu; Complete saves all player data first.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    public class Tutorial : UIBase
    {
        public class Data
        {
            public bool _isFirst = false;
        }

        private UIButton _complete = null;
        private UIButton _prev = null;
        private UIPlayTween _player = null;

        protected override Target GetCurTarget()
        {
            return Target.Tutorial;
        }
        public override void Enter(object o)
        {
            base.Enter(o);

            // Enter needs a Data; any other argument leaves data null and the _isFirst read
            // throws.
            Data data = o as Data;

            if (data._isFirst)
            {
                _complete.gameObject.SetActive(true);
                _prev.gameObject.SetActive(false);
            }
            else
            {
                _complete.gameObject.SetActive(false);
                _prev.gameObject.SetActive(true);
            }

            // resetOnPlay rewinds group 1 so the opening tween restarts on every Enter.
            _player.resetOnPlay = true;
            _player.tweenGroup = 1;
            _player.Play(true);
        }

        protected override void Awake()
        {
            base.Awake();

            _prev = transform.Find("ButtonClose").GetComponent<UIButton>();
            EventDelegate.Add(_prev.onClick, OnPrev);
            UILabel prevLabel = transform.Find("ButtonClose/Label").GetComponent<UILabel>();
            {
                prevLabel.text = StringTable.Instance[3];
            }

            _complete = transform.Find("ButtonComplete").GetComponent<UIButton>();
            EventDelegate.Add(_complete.onClick, OnComplete);
            UILabel completeLabel = transform.Find("ButtonComplete/Label").GetComponent<UILabel>();
            {
                completeLabel.text = StringTable.Instance[2017];
            }

            _player = GetComponent<UIPlayTween>();          
        }

        private void OnPrev()
        {
            Sound.Manager.Play(Sound.Effect.Button);

            // Switching to group 0 means this Play runs a different tween set from the one Enter
            // started.
            _player.tweenGroup = 0;
            // Added only once, and Close removes it again, so repeated taps do not pile up extra closes.
            EventDelegate.Add(_player.onFinished, Close);
            _player.Play(true);
        }

        private void OnComplete()
        {
            // Saving comes before OnPrev, so it completes before the closing tween even starts.
            PlayerManager.Instance.SaveAll();
            OnPrev();
        }

        private void Close()
        {
            _player.onFinished.Remove(new EventDelegate(Close));
            UIManager.Instance.CloseUI(Target.Tutorial);
            UIManager.Instance.OpenUI(DepthManager.EnumLayer.View, Target.LobbyMenu, null);
        }
    }
}
