using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    /// <summary>
    /// Opens and closes screens. Each target's view "UI/" + target is instantiated once under its
    /// layer's root object, and again when a level load has destroyed it. The View layer shows one
    /// screen at a time.
    /// </summary>
    public class UIManager : Singleton<UIManager>
    {
        static readonly string[] _rootNames = { "SceneUI_View", "SceneUI_Popup_Game", "SceneUI_MsgBox", "SceneUI_SystemPopup" };

        Dictionary<Target, GameObject> _views = new Dictionary<Target, GameObject>();
        Target _curView = Target.NONE;

        public void OpenUI(DepthManager.EnumLayer layer, Target target, object data = null)
        {
            if (DepthManager.EnumLayer.View == layer && _curView != target)
            {
                CloseUI(_curView);
                _curView = target;
            }
            Open(layer, target, data);
        }

        /// <summary>
        /// Like OpenUI, but the HUD stays beside the View layer's screen.
        /// </summary>
        public void OpenUIHUD(DepthManager.EnumLayer layer, Target target)
        {
            Open(layer, target, null);
        }

        public void CloseUI(Target target)
        {
            GameObject view;
            if (!_views.TryGetValue(target, out view) || null == view)
            {
                return;
            }

            UIBase screen = view.GetComponent<UIBase>();
            if (null == screen)
            {
                view.SetActive(false);
                return;
            }
            screen.Exit();
        }

        void Open(DepthManager.EnumLayer layer, Target target, object data)
        {
            GameObject view;
            if (!_views.TryGetValue(target, out view) || null == view)
            {
                view = Singleton<Manager.ResourceManager>.Instance.Instantiate(Manager.ResourceType.Type.UI, target.ToString()) as GameObject;
                view.name = target.ToString();
                _views[target] = view;
            }

            GameObject root = GameObject.Find(_rootNames[(int)layer]);
            if (null == root)
            {
                root = new GameObject(_rootNames[(int)layer]);
            }
            view.transform.parent = root.transform;

            // A plain view (CharStore) has no screen class and is only shown.
            UIBase screen = view.GetComponent<UIBase>();
            if (null == screen)
            {
                view.SetActive(true);
                return;
            }
            screen.Enter(data);
            DepthManager.Raise(view, layer);
        }
    }
}
