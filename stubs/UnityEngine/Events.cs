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

        // Listeners set in the editor: cloned with their target pointed into the clone, never removed.
        List<PersistentCall> persistentCalls = new List<PersistentCall>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        // For the scene builder: what the editor's wiring would do (method by name, no parameter or one).
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        public void Invoke()
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (call.target)
                {
                    Engine.CallByName(call.target, call.methodName, call.argument);
                }
            }
            foreach (UnityAction action in listeners.ToArray())
            {
                action();
            }
        }

        class PersistentCall
        {
            public Object target;
            public string methodName;
            public object argument;
        }
    }
}
