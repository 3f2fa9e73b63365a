/*
 * Dialogue panel that plays the lines of one talk ID with a typewriter effect. Enter adds a
 * TypewriterEffect to the talk label, turns every TalkTable row for the ID into a Data with
 * portrait sprite, speaker name and text, queues them and shows the first. Taps on the panel
 * alternate between finishing the current line and advancing to the next. Once the queue is empty,
 * the game is started and the panel closed. Exit destroys the typewriter component so the next
 * Enter adds a fresh one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace UI
{
    public class Talk : UIBase
    {
        public class Data
        {
            public Data(UIAtlas atlas, string spriteName, string text, string name)
            {
                _Atlas = atlas;
                _SpriteName = spriteName;
                _Text = text;
                _Name = name;
            }

            public UIAtlas _Atlas { get; private set; }
            public string _SpriteName { get; private set; }
            public string _Text { get; private set; }
            public string _Name { get; private set; }
        }

        [SerializeField]
        bool _TestMode = false;

        GameObject _typeTarget = null;

        TypewriterEffect _type = null; 

        UILabel _talk = null;
        UILabel _name = null;
        UISprite _bg = null;

        UIButton _btn = null;

        int _touchCount = 0;

        Queue<Data> _Q = new Queue<Data>();

        protected override Target GetCurTarget()
        {
            return Target.Talk;
        }

        public override void Enter(object o)
        {
            base.Enter(o);

            AddWriterEffect();

            // The Enter argument must be a boxed int talk ID; a cast from any other type throws.
            TalkTable.Data[] table = TalkTable.Instance.Find((int)o);

            foreach (TalkTable.Data one in table)
            {
                Table.AtlasData atlasData = Table.Atlas.Instance.Find(one._AtlasID);
                UIAtlas atlas = Atlas.GetAtlas(atlasData._AtlasName);
                string spriteName = atlasData._SpriteName;
                string name = StringTable.Instance[one._NameStrID];
                string talk = StringTable.Instance[one._TalkStrID];

                _Q.Enqueue(new Data(atlas, spriteName, talk, name));
            }

            Push();
        }

        public override void Exit()
        {
            RemoveWriterEffect();
            base.Exit();
        }

        protected override void Awake()
        {
            _talk = transform.Find("Label_Talk").GetComponent<UILabel>();
            _typeTarget = transform.Find("Label_Talk").gameObject;
            _name = transform.Find("Label_Name").GetComponent<UILabel>();
            _bg = transform.Find("Sprite_BackBg").GetComponent<UISprite>();
            _btn = GetComponent<UIButton>();

            EventDelegate.Add(_btn.onClick, OnFinishType);
        }

        private void AddWriterEffect()
        {
            // Guarded so a second call without an Exit in between does not stack a second
            // typewriter.
            if (null == _typeTarget.GetComponent<TypewriterEffect>())
            {
                _type = _typeTarget.AddComponent<TypewriterEffect>();
                _type.onFinished.Add(new EventDelegate(OnFinishedType));
                _type.charsPerSecond = 7;
            }
        }
        private void RemoveWriterEffect()
        {
            Destroy(_type);
        }

        private void Push()
        {
            // An empty queue ends the talk: the game starts with the current GameMode and the
            // panel closes.
            if(_Q.Count <= 0)
            {
                GameController.RequestStartGame(GameMode._MODE);
                UIManager.Instance.CloseUI(Target.Talk);
                return;
            }

            _type.ResetToBeginning();

            Data line = _Q.Dequeue();
            _bg.atlas = line._Atlas;
            _bg.spriteName = line._SpriteName;

            _name.text = line._Name; 

            _talk.text = line._Text;
        }

        /// <summary>
        /// Tap handler. With _touchCount 0 the tap skips to the end of the current line. Any other
        /// count makes the tap show the next line and reset to 0; the count can be set by that
        /// first tap or by OnFinishedType when typing ends on its own.
        /// </summary>
        private void OnFinishType()
        {
            if(_touchCount == 0)
            {
                _type.Finish();
                ++_touchCount;
            }
            else
            {
                Push();
                _touchCount = 0;
            }
        }

        private void OnFinishedType()
        {
            ++_touchCount;
        }
    }
}
