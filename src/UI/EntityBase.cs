/*
 * A message bus for each entity: listeners are kept as one multicast delegate per telegram Type,
 * and PostMsg calls the one for telegram._Type synchronously. Unity's OnDestroy is routed to the
 * overridable Destroy hook.
 */
using UnityEngine;
using System.Collections.Generic;
using UI.Message;

namespace UI
{
    /// <summary>
    /// Base of the view entities: Awake, Start and Destroy hooks, and telegrams delivered to the
    /// listeners of their type.
    /// </summary>
    public abstract class EntityBase : MonoBehaviour
    {
        private Dictionary<Type, System.Action<Telegram>> _listeners = new Dictionary<Type, System.Action<Telegram>>();

        public void AddListener(Type type, System.Action<Telegram> listener)
        {
            System.Action<Telegram> listeners;
            _listeners.TryGetValue(type, out listeners);
            // A missing key leaves listeners null, and null plus listener is just the listener.
            // Adding the same listener twice makes it run twice.
            _listeners[type] = listeners + listener;
        }

        public void RemoveListener(Type type, System.Action<Telegram> listener)
        {
            System.Action<Telegram> listeners;
            _listeners.TryGetValue(type, out listeners);
            // Removing the last listener stores null under the type instead of deleting the key;
            // PostMsg skips a null.
            _listeners[type] = listeners - listener;
        }

        public void PostMsg(Telegram telegram)
        {
            System.Action<Telegram> listeners;
            _listeners.TryGetValue(telegram._Type, out listeners);
            if (null != listeners)
            {
                // Listeners run in the order they were added; one that throws stops those after
                // it.
                listeners(telegram);
            }
        }

        protected virtual void Awake() {}
        protected virtual void Start() {}
        protected virtual void Destroy() {}

        private void OnDestroy()
        {
            // Subclasses put their cleanup in Destroy, which this private handler calls.
            Destroy();
        }
    }
}
