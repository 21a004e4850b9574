// Replaces StrangeIoC's ContextView and MVCSContext (written from the game's calls). The first
// context made is the root and holds the shared cross-context binder that later contexts join.
// A context built with the default flags maps its bindings, registers the views already under
// its object, and launches, all inside its constructor. Destroying its ContextView removes it:
// its commands stop listening, and views registered with it still get their OnRemove.
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.framework.api;
using UnityEngine;

namespace strange.extensions.context.impl
{
    public class ContextView : MonoBehaviour
    {
        public IContext context { get; set; }

        protected virtual void OnDestroy()
        {
            if (context is MVCSContext)
            {
                ((MVCSContext)context).Remove();
            }
        }
    }

    public class MVCSContext : IContext
    {
        internal static MVCSContext firstContext;

        private readonly InjectionBinder shared;
        private readonly InjectionBinder injector;
        private readonly SignalCommandBinder commands;

        public MVCSContext(MonoBehaviour view) : this(view, ContextStartupFlags.AUTOMATIC)
        {
        }

        public MVCSContext(MonoBehaviour view, ContextStartupFlags flags)
        {
            if (firstContext == null || firstContext.contextView == null)
            {
                firstContext = this;
                shared = new InjectionBinder(null);
            }
            else
            {
                shared = firstContext.shared;
            }
            contextView = view.gameObject;
            injector = new InjectionBinder(shared);
            commands = new SignalCommandBinder(injector);
            Mediation = new MediationBinder(injector);
            injector.Bind<IInjectionBinder>().ToValue(injector);
            injector.Bind<IInstanceProvider>().ToValue(injector);
            if ((flags & ContextStartupFlags.MANUAL_MAPPING) == 0)
            {
                mapBindings();
                Mediation.RegisterChildren(contextView, null);
            }
            if ((flags & ContextStartupFlags.MANUAL_LAUNCH) == 0)
            {
                Launch();
            }
        }

        public GameObject contextView { get; set; }

        public IInjectionBinder injectionBinder
        {
            get { return injector; }
        }

        public ICommandBinder commandBinder
        {
            get { return commands; }
        }

        public IMediationBinder mediationBinder
        {
            get { return Mediation; }
        }

        internal MediationBinder Mediation { get; private set; }

        /// <summary>The namespaces scanned for implicit bindings; the game's types carry none, so nothing is scanned.</summary>
        protected virtual string[] ScannedPackages
        {
            get { return new string[0]; }
        }

        protected virtual void mapBindings()
        {
        }

        public virtual void Launch()
        {
        }

        internal void Remove()
        {
            commands.RemoveAll();
            if (firstContext == this)
            {
                firstContext = null;
            }
        }
    }
}
