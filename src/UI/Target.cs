namespace UI
{
    /// <summary>
    /// Screens opened through UIManager; each one's view is the resource "UI/" + its name.
    /// </summary>
    public enum Target
    {
        NONE,
        UIMsgBox,
        MsgBoxOkCancel,
        LobbyMenu,
        GameMode,
        GameMenu,
        ItemStore,
        Tutorial,
        Talk,
        PauseMenu,
        PlayerDie,
        GameResult,
        Loading,
        GameHUD,
        CharStore,
        Setting,
    }
}
