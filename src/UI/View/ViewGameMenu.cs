/*
 * ViewBase subclass that only passes its tag to the base constructor.
 */
using UnityEngine;

namespace UI.View
{
    public class ViewGameMenu : ViewBase
    {
        public ViewGameMenu(string tag) : base(tag) {}

    }
}
