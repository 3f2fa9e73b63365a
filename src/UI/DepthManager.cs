using UnityEngine;

namespace UI
{
    /// <summary>
    /// Screen layers from bottom to top; an opened screen's panels are raised by its layer, and
    /// UIBase.Exit restores them.
    /// </summary>
    public static class DepthManager
    {
        public enum EnumLayer
        {
            View,
            GamePopup,
            MsgBox,
            SystemPopup,
        }

        const int LayerDepth = 100;

        public static void Raise(GameObject view, EnumLayer layer)
        {
            foreach (UIPanel panel in view.GetComponentsInChildren<UIPanel>())
            {
                panel.depth += (int)layer * LayerDepth;
            }
        }
    }
}
