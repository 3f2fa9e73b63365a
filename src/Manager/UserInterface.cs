namespace Manager
{
    /// <summary>
    /// Requests to the in-game interface; the HUD listens to them.
    /// </summary>
    public static class UserInterface
    {
        public static System.Action _OnResetGauge = () => { };

        /// <summary>
        /// Empties the HUD's skill gauge.
        /// </summary>
        public static void ResetGauge()
        {
            _OnResetGauge();
        }
    }
}
