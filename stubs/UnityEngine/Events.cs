// Stands in for the Unity engine (not the real one): UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        // Listeners set in code: not cloned, removed by RemoveAllListeners.
        [NonSerialized]
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction action in listeners.ToArray())
            {
                action();
            }
        }
    }
}
