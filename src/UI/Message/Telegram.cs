namespace UI.Message
{
    /// <summary>
    /// A message posted to an entity: its type and an optional payload.
    /// </summary>
    public class Telegram
    {
        public Type _Type { get; private set; }
        public object _ExtraInfo { get; private set; }

        public Telegram(Type type, object extraInfo)
        {
            _Type = type;
            _ExtraInfo = extraInfo;
        }
    }
}
