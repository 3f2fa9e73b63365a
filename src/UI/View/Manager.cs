/*
 * Singleton that owns one view per Type, each bound to a tagged scene object, and keeps one of
 * them active. Initialize must run before ChangeView: it builds all four views, deactivates them,
 * then activates Main. Destroy drops the array.
 */
using UnityEngine;

namespace UI.View
{
    public class Manager : Singleton<Manager>
    {
        public enum Type {
            Main,
            GameMenu,
            CharStore,
            ItemStore,
            MAX
        }

        ViewBase[] _views;
        Type _current;

        public override void Destroy()
        {
            _views = null;
            base.Destroy();
        }

        /// <summary>
        /// Exits the current view before entering the new one; asking for the current type
        /// deactivates it and then reactivates it.
        /// </summary>
        public void ChangeView(Type view) {
            _views[(int)_current].Exit();
            _current = view;
            _views[(int)_current].Enter();
        }

        public void Initialize() {
            _views = new ViewBase[(int)Type.MAX];
            _views[(int)Type.Main] = new ViewMain("SceneUI_View_Main");
            _views[(int)Type.GameMenu] = new ViewGameMenu("SceneUI_View_GameMenu");
            _views[(int)Type.CharStore] = new ViewCharStore("SceneUI_View_CharStore");
            _views[(int)Type.ItemStore] = new ViewStore("SceneUI_View_ItemStore");

            foreach (var view in _views) {
                view.Exit();
            }

            _current = Type.Main;
            _views[(int)_current].Enter();
        }
    }
}
