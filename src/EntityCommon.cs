using System.Collections.Generic;
using UI;

/// <summary>
/// Entity that can also open popup screens.
/// </summary>
public abstract class EntityCommon : UIPackage
{
    private static Dictionary<string, Target> _popups = new Dictionary<string, Target>()
    {
        { "MsgBox", Target.UIMsgBox },
        { "MsgBoxOkCancel", Target.MsgBoxOkCancel },
        { "PauseMenu", Target.PauseMenu },
    };

    /// <summary>
    /// Opens the named popup screen with data on the popup layer, whose root object is root
    /// (SceneUI_Popup_Game).
    /// </summary>
    protected void SendMsgToPopup(string root, string popup, UI.Message.Type type, object data)
    {
        UIManager.Instance.OpenUI(DepthManager.EnumLayer.GamePopup, _popups[popup], data);
    }
}
