/*
 * Base for screen views: the constructor binds the scene object with the given tag, and Enter and
 * Exit activate or deactivate it. Update does nothing by default.
 */
using UnityEngine;

namespace UI.View
{
    public class ViewBase
    {
        private GameObject _owner = null;

        public ViewBase(string tag) {
            _owner = GameObject.FindGameObjectWithTag(tag);
        }

        public virtual void Enter() {
            Enable(true);
        }

        public virtual void Update() { }

        public virtual void Exit() {
            Enable(false);
        }

        private void Enable(bool enable) {
            _owner.SetActive(enable);
        }
    }
}
