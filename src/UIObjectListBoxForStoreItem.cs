/*
 * Store list box that names its list, scroll bar and order children for the base setup and builds
 * UIItemDataForStoreItem rows. Each row takes a boxed int id as its data. Id -1 shows a lock and
 * leaves buy inert; other ids are filled from the item table and raise OnCustomClick with the id
 * when buy is clicked.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class UIObjectListBoxForStoreItem : UIObjectListBoxEx
{
	public class UIItemDataForStoreItem : UIItemData
	{
		//-- child object
		private UIObjectImageLabelButton	_buy = null;
        private UIObjectImageLabelButton    _lock = null;
        private UIObjectLabel				_desc = null;
        private UIObjectLabel				_name = null;
        private UIObjectLabel				_price = null;
        private UIObjectSprite			_item = null;
        /// <summary>
        /// Set from the row's data in InitUI; -1 marks the locked slot.
        /// </summary>
        private int                         _id;

		public UIItemDataForStoreItem(GameObject item, object data, UIBase parent) : base(item, data, parent) {}
		public override void InitUI()
		{
			base.InitUI();

			Dictionary<string, Type> dicWidget = new Dictionary<string, Type>();

            dicWidget.Add("ImageLabelButton_Buy", typeof(UIObjectImageLabelButton));
            dicWidget.Add("ImageLabelButton_Lock", typeof(UIObjectImageLabelButton));
			dicWidget.Add("Label_Desc", typeof(UIObjectLabel));
			dicWidget.Add("Label_Name", typeof(UIObjectLabel));
			dicWidget.Add("Sprite_Bg", typeof(UIObjectSprite));
            dicWidget.Add("Sprite_Item", typeof(UIObjectSprite));
            dicWidget.Add("Label_Price", typeof(UIObjectLabel));

			// Widgets are cached and filled only when AddChild reports success.
			if (AddChild(dicWidget))
			{
				_buy = this["ImageLabelButton_Buy"] as UIObjectImageLabelButton;
                _lock = this["ImageLabelButton_Lock"] as UIObjectImageLabelButton;
                _desc = this["Label_Desc"] as UIObjectLabel;
                _name = this["Label_Name"] as UIObjectLabel;            
                _item= this["Sprite_Item"] as UIObjectSprite;
                _price = this["Label_Price"] as UIObjectLabel;
                _buy.FindLabel("Label").text = Singleton<StringTable>.Instance[5];

                // The data must be a boxed int, which StoreItemListLayout.CreateItem supplies.
                _id = (int)_data;

                switch (_id)
                {
                    case -1:
                    LockItem();
                        break;

                    default:
                    NormalItem();
                        break;

                }
			}
		}

        private void NormalItem()
        {
            // The item table gives the name and description string ids and the price; a price of
            // 250 shows as 250.
            var data = Singleton<Table.Item>.Instance.Find(_id);

            _desc.Text = Singleton<StringTable>.Instance[data._DescStrTableID];
            _name.Text = Singleton<StringTable>.Instance[data._NameStrTableID];
            _price.Text = data._Price.ToString();

            // Buy is wired here and the lock is hidden, the reverse of LockItem.
            _buy.Callback.onClick = OnBuy;
            _lock.Object.SetActive(false);
        }

        private void LockItem()
        {
            // A handler that does nothing replaces any earlier callback, so the locked row never
            // raises OnCustomClick.
            _buy.Callback.onClick = () => { return; };
            _lock.Object.SetActive(true);
        }

		protected override void DeInitUI()
		{
			_buy = null;
			_desc = null;
			_name = null;
		    _item = null;

			base.DeInitUI();
		}

		public override object Data
		{
			get { return _data; }
			set { _data = value; }
		}

        private void OnBuy()
        {
            // StoreItemListLayout.CreateItem assigns OnCustomClick, which posts Touch_Buy with
            // this id.
            OnCustomClick(_id);
        }
	}

    public override string[] GetListObjNames()
    {
        // Order matters: the base uses index 0 as the list, 1 as the scroll bar and 2 as the order
        // object.
        return new string[] { "ListBoxForStoreItem_List", "ScrollBar", "ListBoxForStoreItem_List/Order" };
    }

    protected override UIItemData NewItemData(GameObject item, object data)
    {
        return new UIItemDataForStoreItem(item, data, this);
    }

    public UIObjectListBoxForStoreItem(string name, GameObject gameObject, UIBase parent) : base(name, gameObject, parent) {}
}
