/*
 * ViewBase subclass that only passes its tag to the base constructor.
 */
using UnityEngine;

namespace UI.View
{
    public class ViewCharStore : ViewBase
    {
        public ViewCharStore(string tag) : base(tag) {}
    }
}
