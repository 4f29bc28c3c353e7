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

        // Listeners set in the scene, as the editor keeps them: cloned, pointing at the clone.
        List<PersistentCall> persistentCalls = new List<PersistentCall>();

        class PersistentCall
        {
            public Object target;
            public string methodName;
        }

        public void AddPersistentListener(UnityAction call)
        {
            persistentCalls.Add(new PersistentCall { target = (Object)call.Target, methodName = call.Method.Name });
        }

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
            foreach (PersistentCall call in persistentCalls)
            {
                ((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), call.target, call.methodName))();
            }
        }
    }
}
