// Stands in for Unity's UnityEngine.Events: UnityEvent with 0 to 3 arguments, its listeners, and the UnityAction delegates.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    public abstract class UnityEventBase
    {
        internal List<Delegate> m_calls = new List<Delegate>();

        public void RemoveAllListeners() => m_calls.Clear();

        internal void Add(Delegate call) => m_calls.Add(call);

        internal void Remove(Delegate call) => m_calls.RemoveAll(c => c.Equals(call));

        internal Delegate[] Calls() => m_calls.ToArray();

        // For Instantiate: a new event of the same type with the listeners carried over.
        internal UnityEventBase Copy(Func<Delegate, Delegate> remap)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            // Listeners added with AddListener are carried over, remapped to the copy where their
            // target maps; Unity's Instantiate copies only inspector-set listeners, so its clone
            // starts without code-added ones.
            foreach (Delegate call in m_calls)
                copy.m_calls.Add(remap(call));
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);

        public void Invoke()
        {
            foreach (Delegate call in Calls())
                ((UnityAction)call)();
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in Calls())
                ((UnityAction<T0>)call)(arg0);
        }
    }

    public abstract class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (Delegate call in Calls())
                ((UnityAction<T0, T1>)call)(arg0, arg1);
        }
    }

    public abstract class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1, T2> call) => Remove(call);

        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            foreach (Delegate call in Calls())
                ((UnityAction<T0, T1, T2>)call)(arg0, arg1, arg2);
        }
    }
}
