// Replaces StrangeIoC's commands and its signal command binder (written from the game's calls).
// Binding a signal type makes it an injectable singleton (if nothing binds it yet) and listens on
// that instance. Each dispatch creates the bound commands just before each runs, injected with the
// dispatched values under the signal's declared parameter types. In sequence, a retained command
// holds back the rest until its Release(); Once() drops the binding when its commands are done.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.api
{
    public interface ICommandBinder
    {
        ICommandBinding Bind<T>();
    }

    public interface ICommandBinding
    {
        ICommandBinding To<T>();

        ICommandBinding Once();

        ICommandBinding InSequence();
    }
}

namespace strange.extensions.command.impl
{
    public class Command
    {
        private bool retained;
        private bool waiting;
        internal CommandRun run;

        /// <summary>The local injection binder of the context whose command binder made this command.</summary>
        public IInjectionBinder injectionBinder { get; set; }

        public virtual void Execute()
        {
            throw new InvalidOperationException(GetType().FullName + " must override Execute");
        }

        public void Retain()
        {
            retained = true;
        }

        public void Release()
        {
            if (!retained)
            {
                return;
            }
            retained = false;
            // A release inside Execute is seen by the run when Execute returns, so only a later
            // release continues the sequence here.
            if (waiting)
            {
                waiting = false;
                run.Next();
            }
        }

        internal bool Wait()
        {
            waiting = retained;
            return retained;
        }
    }

    internal class CommandBinding : ICommandBinding
    {
        internal readonly List<Type> Commands = new List<Type>();
        internal bool IsOnce;
        internal bool IsSequence;

        public ICommandBinding To<T>()
        {
            Commands.Add(typeof(T));
            return this;
        }

        public ICommandBinding Once()
        {
            IsOnce = true;
            return this;
        }

        public ICommandBinding InSequence()
        {
            IsSequence = true;
            return this;
        }
    }

    /// <summary>One dispatch of a bound signal, working through its commands.</summary>
    internal class CommandRun
    {
        private readonly SignalCommandBinder binder;
        private readonly BaseSignal signal;
        private readonly CommandBinding binding;
        private readonly object[] values;
        private int next;

        internal CommandRun(SignalCommandBinder binder, BaseSignal signal, CommandBinding binding, object[] values)
        {
            this.binder = binder;
            this.signal = signal;
            this.binding = binding;
            this.values = values;
        }

        internal void Next()
        {
            Type[] commands = binding.Commands.ToArray();
            while (next < commands.Length)
            {
                Command command = binder.Create(commands[next++], signal, values);
                command.run = this;
                command.Execute();
                if (binding.IsSequence && command.Wait())
                {
                    return;
                }
            }
            if (binding.IsOnce)
            {
                binder.Drop(signal, binding);
            }
        }
    }

    internal class SignalCommandBinder : ICommandBinder
    {
        private readonly InjectionBinder injector;
        private readonly Dictionary<BaseSignal, CommandBinding> bindings = new Dictionary<BaseSignal, CommandBinding>();
        private readonly Dictionary<BaseSignal, Action<object[]>> listeners = new Dictionary<BaseSignal, Action<object[]>>();

        internal SignalCommandBinder(InjectionBinder injector)
        {
            this.injector = injector;
        }

        /// <summary>Binding a signal again replaces its commands (last wins).</summary>
        public ICommandBinding Bind<T>()
        {
            if (injector.Find(typeof(T), null) == null)
            {
                injector.Bind<T>().ToSingleton();
            }
            var signal = (BaseSignal)injector.GetInstance(typeof(T));
            var binding = new CommandBinding();
            bindings[signal] = binding;
            if (!listeners.ContainsKey(signal))
            {
                Action<object[]> listener = values => Dispatched(signal, values);
                listeners[signal] = listener;
                signal.commandListeners.Add(listener);
            }
            return binding;
        }

        private void Dispatched(BaseSignal signal, object[] values)
        {
            CommandBinding binding;
            if (bindings.TryGetValue(signal, out binding))
            {
                new CommandRun(this, signal, binding, values).Next();
            }
        }

        internal Command Create(Type type, BaseSignal signal, object[] values)
        {
            var command = (Command)injector.WithValues(signal.ParameterTypes, values, () => injector.Create(type, null));
            command.injectionBinder = injector;
            return command;
        }

        internal void Drop(BaseSignal signal, CommandBinding binding)
        {
            CommandBinding current;
            if (bindings.TryGetValue(signal, out current) && current == binding)
            {
                bindings.Remove(signal);
                signal.commandListeners.Remove(listeners[signal]);
                listeners.Remove(signal);
            }
        }

        /// <summary>Stops listening on every signal, for a context that is removed.</summary>
        internal void RemoveAll()
        {
            foreach (var pair in listeners)
            {
                pair.Key.commandListeners.Remove(pair.Value);
            }
            listeners.Clear();
            bindings.Clear();
        }
    }
}
