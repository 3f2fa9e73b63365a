/*
 * ViewBase subclass that only passes its tag to the base constructor.
 */
using UnityEngine;

namespace UI.View
{
    public class ViewStore : ViewBase
    {
        public ViewStore(string tag) : base(tag) {}
    }
}
