// Replaces StrangeIoC's views, mediators and mediation binder (written from the game's calls).
// A view registers with the context of its nearest parent ContextView at Awake, else with the
// first context at Start. Registering injects the view (and first its unregistered subtree), adds
// each mediator bound to its exact type to its GameObject, injects the mediator with the view,
// then calls OnRegister. When the view is destroyed its mediators get OnRemove.
using System;
using System.Collections.Generic;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using UnityEngine;

namespace strange.extensions.mediation.api
{
    public interface IMediationBinder
    {
        IMediationBinding Bind<T>();
    }

    public interface IMediationBinding
    {
        IMediationBinding To<T>();
    }
}

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour
    {
        /// <summary>The binder this view registered with, kept for its removal.</summary>
        internal MediationBinder registeredWith;
        internal readonly List<Mediator> mediators = new List<Mediator>();

        protected virtual void Awake()
        {
            if (registeredWith == null && enabled && gameObject.activeInHierarchy)
            {
                Bubble(false);
            }
        }

        protected virtual void Start()
        {
            if (registeredWith == null)
            {
                Bubble(true);
            }
        }

        protected virtual void OnDestroy()
        {
            if (registeredWith != null)
            {
                registeredWith.Remove(this);
            }
        }

        protected virtual void OnEnable()
        {
            if (registeredWith != null)
            {
                registeredWith.Enable(this);
            }
        }

        /// <summary>
        /// This does nothing here, and Mediator has no OnDisabled. In StrangeIoC, disabling a
        /// registered view tells its mediators through OnDisabled.
        /// </summary>
        protected virtual void OnDisable()
        {
        }

        private void Bubble(bool toFirstContext)
        {
            for (Transform parent = transform.parent; parent != null; parent = parent.parent)
            {
                ContextView contextView = parent.gameObject.GetComponent<ContextView>();
                if (contextView != null && contextView.context is MVCSContext)
                {
                    ((MVCSContext)contextView.context).Mediation.Register(this);
                    return;
                }
            }
            if (toFirstContext)
            {
                if (MVCSContext.firstContext == null)
                {
                    throw new InvalidOperationException(GetType().FullName + " has no context to register with");
                }
                MVCSContext.firstContext.Mediation.Register(this);
            }
        }
    }

    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }

        public virtual void OnEnabled()
        {
        }
    }

    public class EventMediator : Mediator
    {
    }

    internal class MediationBinding : IMediationBinding
    {
        internal readonly List<Type> Mediators = new List<Type>();

        public IMediationBinding To<T>()
        {
            Mediators.Add(typeof(T));
            return this;
        }
    }

    internal class MediationBinder : IMediationBinder
    {
        private readonly InjectionBinder injector;
        private readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();

        internal MediationBinder(InjectionBinder injector)
        {
            this.injector = injector;
        }

        /// <summary>Binding a view type again replaces its mediators (last wins).</summary>
        public IMediationBinding Bind<T>()
        {
            var binding = new MediationBinding();
            bindings[typeof(T)] = binding;
            return binding;
        }

        /// <summary>Registers the enabled, active, unregistered views under the object, children first.</summary>
        internal void RegisterChildren(GameObject root, View except)
        {
            foreach (View child in root.GetComponentsInChildren<View>())
            {
                if (child != except && child.registeredWith == null && child.enabled && child.gameObject.activeInHierarchy)
                {
                    Register(child);
                }
            }
        }

        internal void Register(View view)
        {
            view.registeredWith = this;
            RegisterChildren(view.gameObject, view);
            injector.Inject(view);
            MediationBinding binding;
            if (!bindings.TryGetValue(view.GetType(), out binding))
            {
                return;
            }
            foreach (Type type in binding.Mediators)
            {
                var mediator = (Mediator)(view.gameObject.GetComponent(type) ?? view.gameObject.AddComponent(type));
                injector.WithValues(new[] { view.GetType() }, new object[] { view }, () =>
                {
                    injector.Inject(mediator);
                    return mediator;
                });
                view.mediators.Add(mediator);
                mediator.OnRegister();
                if (view.enabled && view.gameObject.activeInHierarchy)
                {
                    mediator.OnEnabled();
                }
            }
        }

        internal void Remove(View view)
        {
            foreach (Mediator mediator in view.mediators)
            {
                mediator.OnRemove();
            }
            view.mediators.Clear();
        }

        internal void Enable(View view)
        {
            foreach (Mediator mediator in view.mediators)
            {
                mediator.OnEnabled();
            }
        }
    }
}
