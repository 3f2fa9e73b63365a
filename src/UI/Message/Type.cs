namespace UI.Message
{
    /// <summary>
    /// Telegram types: touches posted by layouts to their entity, and popup and refresh requests.
    /// </summary>
    public enum Type
    {
        Touch_Button,
        Touch_Menu,
        Touch_Next,
        Touch_Prev,
        Touch_Buy,
        Touch_Pause,
        OpenPopup,
        Refresh,
    }
}
