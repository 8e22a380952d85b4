// Stand-in for UnityEngine.Events: UnityAction and UnityEvent with 0 to 2 arguments.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        /// <summary>A copy for Instantiate: a listener bound to a copied component is bound to its copy.</summary>
        internal UnityEventBase CopyFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            // Listeners added with AddListener are carried over here, whereas Unity's Instantiate
            // copies only the persistent listeners set in the Inspector, so a Unity clone starts
            // without them.
            foreach (var d in listeners)
            {
                copy.listeners.Add(d.Target is Object t && map.TryGetValue(t, out var mapped)
                    ? Delegate.CreateDelegate(d.GetType(), mapped, d.Method)
                    : d);
            }
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction d in listeners.ToList())
                d();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> d in listeners.ToList())
                d(arg0);
        }
    }

    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (UnityAction<T0, T1> d in listeners.ToList())
                d(arg0, arg1);
        }
    }
}
