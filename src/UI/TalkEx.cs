/*
 * Variant of the dialogue panel that types lines through the static TalkAuto helper instead of a
 * TypewriterEffect component. Enter queues every TalkTable row for the given ID as a Data, shows
 * the first line and plays the Quadkill effect. Button_Click alternates between finishing the
 * current line and showing the next, with _isTouched tracking which comes next. After the last
 * line, OnQueueFinished starts the game, closes the panel, swaps the lobby music for a talk voice
 * in the current language, calls SaveTalk(true) and runs Scene.Ingame._OnGame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace UI
{
    public class TalkEx : UIBase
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

        GameObject _talkTarget = null;

        UILabel _talk = null;
        UILabel _name = null;
        UISprite _bg = null;

        UIButton _btn = null;

        bool _isTouched = false;

        Queue<Data> _Q = new Queue<Data>();

        protected override Target GetCurTarget()
        {
            return Target.Talk;
        }

        public override void Enter(object o)
        {
            base.Enter(o);

            // o must be a boxed int talk ID; TalkTable.Find returns null for an unknown ID, and
            // the foreach then throws.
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

            Show();

            Sound.Manager.Play(Sound.Effect.Quadkill);
        }

        protected override void Awake()
        {
            base.Awake();

            _talk = transform.Find("TalkContent/Label_Talk").GetComponent<UILabel>();
            _talkTarget = _talk.gameObject;
            _name = transform.Find("TalkContent/Label_Name").GetComponent<UILabel>();
            _bg = transform.Find("Sprite_BackBg").GetComponent<UISprite>();
            _btn = transform.Find("Button_Click").GetComponent<UIButton>();

            EventDelegate.Add(_btn.onClick, OnNext);
        }

        private void Show()
        {
            if (_Q.Count == 0)
            {
                OnQueueFinished();
                return;
            }

            Data line = _Q.Dequeue();
            _bg.atlas = line._Atlas;
            _bg.spriteName = line._SpriteName;

            _name.text = line._Name;

            _talk.text = line._Text;

            TalkAuto.Begin(_talkTarget);
            // The static finish hook is reassigned on every line, so it always targets this
            // panel's OnTalkFinished.
            TalkAuto._OnFinish = OnTalkFinished;
        }

        private void OnNext()
        {
            Sound.Manager.Play(Sound.Effect.Button);

            // When false, the tap completes the current line at once. When true (set by that tap,
            // or by OnTalkFinished when the line ends by itself), the tap shows the next line and
            // clears the flag.
            if (!_isTouched)
            {
                TalkAuto.Finish();
                _isTouched = true;
            }
            else
            {
                Show();
                _isTouched = false;
            }
        }
        private void OnTalkFinished()
        {
            _isTouched = true;
        }

        private void OnQueueFinished()
        {
            GameController.RequestStartGame(GameMode._MODE);
            UIManager.Instance.CloseUI(Target.Talk);
            Sound.Manager.Stop(Sound.Name.LobbyBG);
            // Korean picks the Korean voice; every other language value falls back to the English
            // one.
            if(PlayerManager.Language.Korean == PlayerManager.Instance._CurLanguage)
            {
                Sound.Manager.Play(Sound.Name.VayneTalk_Kor);
            }
            else
            {
                Sound.Manager.Play(Sound.Name.VayneTalk_Eng);
            }

            PlayerManager.Instance.SaveTalk(true);
            Scene.Ingame._OnGame();
        }
    }
}
