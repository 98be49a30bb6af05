// Stand-in for UnityEngine.Events: UnityAction and UnityEvent. Persistent listeners (a scene's or prefab's
// wiring: a target object and a method name) are serialized, so a clone calls its own copy of the target;
// runtime listeners run after them in the order added and are not serialized, so a clone starts with none.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall
    {
        [SerializeField] internal Object m_Target;
        [SerializeField] internal string m_MethodName;
    }

    [Serializable]
    public class UnityEvent
    {
        [SerializeField] private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] private List<UnityAction> m_Calls = new List<UnityAction>();

        // Not in Unity at run time: the wiring a scene or prefab file holds (the editor's AddPersistentListener).
        public void AddPersistentListener(UnityAction call)
        {
            m_PersistentCalls.Add(new PersistentCall { m_Target = (Object)call.Target, m_MethodName = call.Method.Name });
        }

        public void AddListener(UnityAction call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction call) { m_Calls.RemoveAll(c => c == call); }
        public void RemoveAllListeners() { m_Calls.Clear(); }

        public void Invoke()
        {
            foreach (var call in m_PersistentCalls.ToArray())
                if (call.m_Target != null)
                    call.m_Target.GetType().GetMethod(call.m_MethodName, Type.EmptyTypes).Invoke(call.m_Target, null);
            foreach (var call in m_Calls.ToArray())
                call();
        }
    }

    /// <summary>
    /// This holds only runtime listeners, unlike Unity's, which also keeps persistent ones.
    /// </summary>
    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] private List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_Calls.RemoveAll(c => c == call); }

        public void Invoke(T0 arg0)
        {
            foreach (var call in m_Calls.ToArray())
                call(arg0);
        }
    }
}
