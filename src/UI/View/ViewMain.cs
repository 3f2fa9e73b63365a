/*
 * ViewBase subclass that only passes its tag to the base constructor.
 */
using UnityEngine;

namespace UI.View
{
    public class ViewMain : ViewBase
    {
        public ViewMain(string tag) : base(tag) {}
    }
}
