/*
 * A popup menu whose Text reads the label but ignores every assignment.
 */
using UnityEngine;

public class UIObjectPopupList : UIObjectPopupMenu
{
    public UIObjectPopupList(string name, GameObject gameObject, UIBase parent)
        : base(name, gameObject, parent)
    {
    }


    public override string Text
    {
        get { return _label.text; }
        set
        {
        }
    }
}
