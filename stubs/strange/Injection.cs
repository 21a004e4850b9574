// Replaces StrangeIoC's injector (written from the game's calls). Bindings are keyed by exact type
// and name. Each context has a local binder linked to one shared cross-context binder; lookups go
// local first, then shared, and everything an object needs is resolved through the binder that
// was asked for it. Objects get constructor injection (the only public constructor, else the one
// with the fewest parameters), then their [Inject] properties, then their [PostConstruct] methods.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using strange.framework.api;

namespace strange.extensions.injector.api
{
    public interface IInjectionBinder : IInstanceProvider
    {
        IInjectionBinding Bind<T>();

        T GetInstance<T>(object name);

        IInjectionBinding GetBinding<T>();

        IInjectionBinding GetBinding(object key);

        void Unbind<T>();

        void Unbind<T>(object name);
    }

    public interface IInjectionBinding
    {
        IInjectionBinding To<T>();

        IInjectionBinding ToSingleton();

        IInjectionBinding ToValue(object value);

        IInjectionBinding ToName(object name);

        IInjectionBinding CrossContext();
    }
}

namespace strange.extensions.injector.impl
{
    using strange.extensions.injector.api;

    internal class InjectionBinding : IInjectionBinding
    {
        private InjectionBinder store;
        private InjectionBinding hidden;

        internal InjectionBinding(InjectionBinder store, Type key)
        {
            Key = key;
            Register(store);
        }

        internal Type Key { get; private set; }
        internal object Name { get; private set; }
        internal Type Concrete { get; private set; }
        internal bool IsSingleton { get; private set; }
        internal bool IsValue { get; private set; }
        internal object Value { get; set; }

        public IInjectionBinding To<T>()
        {
            Concrete = typeof(T);
            return this;
        }

        public IInjectionBinding ToSingleton()
        {
            IsSingleton = true;
            return this;
        }

        public IInjectionBinding ToValue(object value)
        {
            IsValue = true;
            Value = value;
            return this;
        }

        public IInjectionBinding ToName(object name)
        {
            InjectionBinder target = store;
            Unregister();
            Name = name;
            Register(target);
            return this;
        }

        public IInjectionBinding CrossContext()
        {
            InjectionBinder target = store.Shared ?? store;
            Unregister();
            Register(target);
            return this;
        }

        /// <summary>
        /// A binding is final only at the end of its chain, so each step that changes the key or
        /// the binder moves it, and gives back whatever it hid at the previous place.
        /// </summary>
        private void Register(InjectionBinder target)
        {
            store = target;
            store.Bindings.TryGetValue(Tuple.Create(Key, Name), out hidden);
            store.Bindings[Tuple.Create(Key, Name)] = this;
        }

        private void Unregister()
        {
            var key = Tuple.Create(Key, Name);
            InjectionBinding current;
            if (store.Bindings.TryGetValue(key, out current) && current == this)
            {
                if (hidden != null)
                {
                    store.Bindings[key] = hidden;
                }
                else
                {
                    store.Bindings.Remove(key);
                }
            }
        }
    }

    internal class InjectionBinder : IInjectionBinder
    {
        private static readonly Dictionary<Type, Tuple<PropertyInfo, object>[]> injectionPoints =
            new Dictionary<Type, Tuple<PropertyInfo, object>[]>();

        internal InjectionBinder(InjectionBinder shared)
        {
            Shared = shared;
        }

        internal InjectionBinder Shared { get; private set; }

        internal Dictionary<Tuple<Type, object>, InjectionBinding> Bindings { get; } =
            new Dictionary<Tuple<Type, object>, InjectionBinding>();

        public IInjectionBinding Bind<T>()
        {
            return new InjectionBinding(this, typeof(T));
        }

        public IInjectionBinding GetBinding<T>()
        {
            return Find(typeof(T), null);
        }

        public IInjectionBinding GetBinding(object key)
        {
            return Find((Type)key, null);
        }

        public void Unbind<T>()
        {
            Unbind<T>(null);
        }

        /// <summary>Removes the binding a lookup would find: a local one, else the shared one.</summary>
        public void Unbind<T>(object name)
        {
            var key = Tuple.Create(typeof(T), name);
            if (!Bindings.Remove(key) && Shared != null)
            {
                Shared.Bindings.Remove(key);
            }
        }

        public T GetInstance<T>()
        {
            return (T)GetInstance(typeof(T), null);
        }

        public T GetInstance<T>(object name)
        {
            return (T)GetInstance(typeof(T), name);
        }

        public object GetInstance(Type key)
        {
            return GetInstance(key, null);
        }

        internal object GetInstance(Type key, object name)
        {
            InjectionBinding binding = Find(key, name);
            if (binding == null)
            {
                throw new InvalidOperationException("No injection binding for " + key.FullName +
                    (name == null ? "" : " named " + name));
            }
            if (binding.IsValue)
            {
                return binding.Value;
            }
            if (!binding.IsSingleton)
            {
                return Create(binding.Concrete ?? key, null);
            }
            if (binding.Value == null)
            {
                Create(binding.Concrete ?? key, binding);
            }
            return binding.Value;
        }

        internal InjectionBinding Find(Type key, object name)
        {
            InjectionBinding binding;
            var k = Tuple.Create(key, name);
            if (Bindings.TryGetValue(k, out binding) || (Shared != null && Shared.Bindings.TryGetValue(k, out binding)))
            {
                return binding;
            }
            return null;
        }

        /// <summary>
        /// Runs the action with each type bound locally to its value for that time only (values
        /// that are not injected into), then puts back whatever local bindings they hid, so a
        /// shared binding of the same type is never touched.
        /// </summary>
        internal object WithValues(Type[] types, object[] values, Func<object> action)
        {
            var saved = new List<KeyValuePair<Tuple<Type, object>, InjectionBinding>>();
            for (int i = 0; i < types.Length; i++)
            {
                var key = Tuple.Create(types[i], (object)null);
                InjectionBinding old;
                Bindings.TryGetValue(key, out old);
                saved.Add(new KeyValuePair<Tuple<Type, object>, InjectionBinding>(key, old));
                new InjectionBinding(this, types[i]).ToValue(values[i]);
            }
            try
            {
                return action();
            }
            finally
            {
                for (int i = saved.Count - 1; i >= 0; i--)
                {
                    if (saved[i].Value != null)
                    {
                        Bindings[saved[i].Key] = saved[i].Value;
                    }
                    else
                    {
                        Bindings.Remove(saved[i].Key);
                    }
                }
            }
        }

        /// <summary>Builds the type; a singleton is stored in its binding before its properties are set.</summary>
        internal object Create(Type type, InjectionBinding singleton)
        {
            ConstructorInfo[] constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance);
            if (constructors.Length == 0)
            {
                throw new InvalidOperationException("No public constructor on " + type.FullName);
            }
            ConstructorInfo constructor = constructors.OrderBy(c => c.GetParameters().Length).First();
            object[] args = constructor.GetParameters().Select(p => GetInstance(p.ParameterType, null)).ToArray();
            object instance;
            try
            {
                instance = constructor.Invoke(args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (singleton != null)
            {
                singleton.Value = instance;
            }
            Inject(instance);
            return instance;
        }

        /// <summary>
        /// Sets the public properties whose own declaration carries [Inject] (so a getter-only
        /// override of an injected property is left alone), then calls the [PostConstruct] methods.
        /// </summary>
        internal void Inject(object target)
        {
            Type type = target.GetType();
            foreach (var point in InjectionPoints(type))
            {
                object value;
                try
                {
                    value = GetInstance(point.Item1.PropertyType, point.Item2);
                }
                catch (InvalidOperationException e)
                {
                    throw new InvalidOperationException(e.Message + ", needed by " + type.FullName + "." + point.Item1.Name, e);
                }
                point.Item1.SetValue(target, value);
            }
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (method.IsDefined(typeof(PostConstruct), false))
                {
                    try
                    {
                        method.Invoke(target, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
        }

        private static Tuple<PropertyInfo, object>[] InjectionPoints(Type type)
        {
            Tuple<PropertyInfo, object>[] points;
            if (!injectionPoints.TryGetValue(type, out points))
            {
                var list = new List<Tuple<PropertyInfo, object>>();
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    var inject = (Inject)property.GetCustomAttributes(typeof(Inject), false).FirstOrDefault();
                    if (inject != null)
                    {
                        // A private setter declared in a base class is found only from that class.
                        PropertyInfo settable = property.CanWrite ? property :
                            property.DeclaringType.GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                        list.Add(Tuple.Create(settable, inject.name));
                    }
                }
                points = list.ToArray();
                injectionPoints[type] = points;
            }
            return points;
        }
    }
}
