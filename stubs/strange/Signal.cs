// Replaces StrangeIoC's signals (written from the game's calls): typed listeners, unique per
// delegate, run in the order added on a snapshot of the list; then the command binders bound to
// this signal instance get the dispatched values.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal
    {
        private readonly List<Delegate> listeners = new List<Delegate>();

        internal readonly List<Action<object[]>> commandListeners = new List<Action<object[]>>();

        /// <summary>The declared parameter types, in order, that bound commands are injected with.</summary>
        internal abstract Type[] ParameterTypes { get; }

        internal void Add(Delegate listener)
        {
            if (!listeners.Contains(listener))
            {
                listeners.Add(listener);
            }
        }

        internal void Remove(Delegate listener)
        {
            listeners.Remove(listener);
        }

        internal void Fire<TAction>(Action<TAction> invoke, object[] values) where TAction : Delegate
        {
            foreach (Delegate listener in listeners.ToArray())
            {
                invoke((TAction)listener);
            }
            foreach (Action<object[]> command in commandListeners.ToArray())
            {
                command(values);
            }
        }
    }

    public class Signal : BaseSignal
    {
        internal override Type[] ParameterTypes
        {
            get { return Type.EmptyTypes; }
        }

        public void AddListener(Action callback)
        {
            Add(callback);
        }

        public void RemoveListener(Action callback)
        {
            Remove(callback);
        }

        public void Dispatch()
        {
            Fire<Action>(a => a(), new object[0]);
        }
    }

    public class Signal<T> : BaseSignal
    {
        internal override Type[] ParameterTypes
        {
            get { return new[] { typeof(T) }; }
        }

        public void AddListener(Action<T> callback)
        {
            Add(callback);
        }

        public void RemoveListener(Action<T> callback)
        {
            Remove(callback);
        }

        public void Dispatch(T type1)
        {
            Fire<Action<T>>(a => a(type1), new object[] { type1 });
        }
    }

    public class Signal<T, U> : BaseSignal
    {
        internal override Type[] ParameterTypes
        {
            get { return new[] { typeof(T), typeof(U) }; }
        }

        public void AddListener(Action<T, U> callback)
        {
            Add(callback);
        }

        public void RemoveListener(Action<T, U> callback)
        {
            Remove(callback);
        }

        public void Dispatch(T type1, U type2)
        {
            Fire<Action<T, U>>(a => a(type1, type2), new object[] { type1, type2 });
        }
    }

    public class Signal<T, U, V, W> : BaseSignal
    {
        internal override Type[] ParameterTypes
        {
            get { return new[] { typeof(T), typeof(U), typeof(V), typeof(W) }; }
        }

        public void AddListener(Action<T, U, V, W> callback)
        {
            Add(callback);
        }

        public void RemoveListener(Action<T, U, V, W> callback)
        {
            Remove(callback);
        }

        public void Dispatch(T type1, U type2, V type3, W type4)
        {
            Fire<Action<T, U, V, W>>(a => a(type1, type2, type3, type4), new object[] { type1, type2, type3, type4 });
        }
    }
}
