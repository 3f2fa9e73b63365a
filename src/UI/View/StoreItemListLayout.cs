/*
 * Layout that fills the store list box with one row per item id and passes a row's buy click
 * upward as a Touch_Buy telegram carrying that id.
 */
using UnityEngine;
using UI.Message;

namespace UI.View
{
    public class StoreItemListLayout : UILayout
    {
        private UIObjectListBoxForStoreItem _list = null;

        private UnityEngine.Object _unityObject = null;

        protected override void Awake()
        {
            base.Awake();

            _list = GetWidget<UIObjectListBoxForStoreItem>("ListBoxForStoreItem_List");
            _unityObject = Singleton<global::Manager.ResourceManager>.Instance.LoadPrefab(global::Manager.ResourceType.Type.GameObject, "StoreListBoxItem");

            // Rows get the prefab and its stream name only when the prefab loaded.
            if (null != _unityObject)
            {
                _list.StreamDataName = "StoreListBoxItem";
                _list.UnityObject = _unityObject;
            }
        }

        protected override void OnDestroy()
        {
            _list = null;
            _unityObject = null;

            base.OnDestroy();
        }

        public void CreateItem(int id)
        {       
            UIObjectListBox.UIItemData data = _list.AddItem(id, true);
            
            data.OnCustomClick = OnBuy;

            // The scroll position is reset after every added row.
            _list.ListBox.ResetPosition();
        }

        /// <summary>
        /// o is the row id passed by the row's OnCustomClick.
        /// </summary>
        private void OnBuy(object o)
        {
            _Parent.PostMsg(new Telegram(Type.Touch_Buy, o));
        }
    }
}
