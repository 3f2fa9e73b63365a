namespace UI.Popup
{
    /// <summary>
    /// MsgBoxOkCancel data with ok on the left and cancel on the right; each button runs its action
    /// and closes the box.
    /// </summary>
    public class MsgBoxOkCancelData : MsgBoxOkCancel.Data
    {
        public MsgBoxOkCancelData(string content, string ok, string cancel, System.Action onOk, System.Action onCancel)
        {
            _content = content;
            _left = ok;
            _right = cancel;
            _onLeft = () => { onOk(); UIManager.Instance.CloseUI(Target.MsgBoxOkCancel); };
            _onRight = () => { onCancel(); UIManager.Instance.CloseUI(Target.MsgBoxOkCancel); };
        }
    }
}
