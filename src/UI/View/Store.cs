/*
 * Store view entity that lists every table item plus one locked slot and handles the buy, back and
 * next messages its child layouts post. A buy checks the player's gold and opens either a
 * not-enough message box or an ok-cancel confirmation in the game popup scene. Back returns to the
 * GameMenu view and next loads the in-game scene. Listeners added in Awake are removed in Destroy.
 */
using UnityEngine;
using UI.Message;
using UI.Popup;
using MsgBoxData = UI.MsgBox.Data;

namespace UI.View
{
    public class Store : ViewEntity
    {
        private StoreItemListLayout _itemList = null;
        
        protected override void Awake()
        {
            base.Awake();
            _itemList = this.GetLayout<StoreItemListLayout>("StoreItemListLayout");

            AddListener(Type.Touch_Next, OnNext);
            AddListener(Type.Touch_Prev, OnPrev);
            AddListener(Type.Touch_Buy, OnBuy);
            
        }

        protected override void Destroy()
        {
            RemoveListener(Type.Touch_Next, OnNext);
            RemoveListener(Type.Touch_Prev, OnPrev);
            RemoveListener(Type.Touch_Buy, OnBuy);

            _itemList = null;
            base.Destroy();
        }

        protected override void Start()
        {
            base.Start();
            LoadItemFromTable();
        }

        private void OnNext(Telegram telegram)
        {
            global::Scene.Manager.Instance.ChangeScene(global::Scene.Type.Ingame);
        }

        private void OnPrev(Telegram telegram)
        {
            Singleton<UI.View.Manager>.Instance.ChangeView(UI.View.Manager.Type.GameMenu);
        }

        private void OnBuy(Telegram telegram)
        {
            // The id is the boxed int carried from an item row's buy click through
            // StoreItemListLayout's Touch_Buy telegram.
            int id = (int)telegram._ExtraInfo;
            var item = Singleton<Table.Item>.Instance.Find(id);

            if (!IsGoldEnough(item._Price))
            {
				MsgBoxData data = new MsgBoxData(Singleton<StringTable>.Instance[101], Singleton<StringTable>.Instance[1], () => { return; });
				SendMsgToPopup("SceneUI_Popup_Game", "MsgBox", UI.Message.Type.OpenPopup, data);
                return;
            }

            // The confirmation text is formatted with the item's localized name.
            string message = string.Format(Singleton<StringTable>.Instance[100], Singleton<StringTable>.Instance[item._NameStrTableID]);
            string ok = Singleton<StringTable>.Instance[5];
            string cancel = Singleton<StringTable>.Instance[11];
            MsgBoxOkCancelData okCancelData = new MsgBoxOkCancelData(message,ok,cancel, OnOk, () => { return; });
            SendMsgToPopup("SceneUI_Popup_Game", "MsgBoxOkCancel", Type.OpenPopup, okCancelData);
        }

        private bool IsGoldEnough(int itemGold)
        {
            // Equal gold counts as enough: 100 gold buys an item priced 100.
            if (Singleton<PlayerManager>.Instance.GetGold() < itemGold)
            {
                return false;
            }

            return true;
        }

        private void OnOk()
        {

        }

        private void LoadItemFromTable()
        {
            foreach (var id in Singleton<Table.Item>.Instance.GetItemID())
            {
                _itemList.CreateItem(id);
            }
            // Id -1 adds a final row that the row class draws as locked, with a buy button that
            // does nothing.
            _itemList.CreateItem(-1);
        }

		private void SendMsgToItemSlot()
		{
		}
    }
}
