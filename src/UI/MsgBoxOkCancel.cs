/*
 * Two-button message box. Enter receives a Data holding both button captions, the body text and
 * one callback per button. Each button click plays the button sound and then calls the matching
 * callback from that stored Data.
 */
using UnityEngine;

namespace UI
{
    public class MsgBoxOkCancel : UIBase
    {
        public class Data
        {
            public string _left = null;
            public string _right = null;

            /// <summary>
            /// Both callbacks default to null in Data, so callers must set each one before opening
            /// the box.
            /// </summary>
            public System.Action _onLeft = null;
            public System.Action _onRight = null;

            public string _content = null;
        }

        private UILabel _left = null;
        private UILabel _right = null;
        private UILabel _contents = null;

        private Data _data = null;

        protected override Target GetCurTarget()
        {
            return Target.MsgBoxOkCancel;
        }

        protected override void Awake()
        {
            base.Awake();

            _left = transform.Find("Button_Left/Label").GetComponent<UILabel>();
            _right = transform.Find("Button_Right/Label").GetComponent<UILabel>();
            _contents = transform.Find("Label_Content").GetComponent<UILabel>();

            EventDelegate.Add(transform.Find("Button_Left").GetComponent<UIButton>().onClick, OnLeft);
            EventDelegate.Add(transform.Find("Button_Right").GetComponent<UIButton>().onClick, OnRight);
        }
        public override void Enter(object o)
        {
            base.Enter(o);

            // Enter needs a Data instance; any other argument leaves _data null and the label
            // writes below throw.
            _data = o as Data;

            _left.text = _data._left;
            _right.text = _data._right;
            _contents.text = _data._content;
        }

        private void OnLeft()
        {
            Sound.Manager.Play(Sound.Effect.Button);
            _data._onLeft();
        }
        private void OnRight()
        {
            Sound.Manager.Play(Sound.Effect.Button);
            _data._onRight();
        }
    }
}
