// Replaces StrangeIoC's small API types (written from the game's calls): the instance provider,
// the context interface and start-up flags, and the pool type the game's IPooledCommandBinder names.
using System;

namespace strange.framework.api
{
    public interface IInstanceProvider
    {
        T GetInstance<T>();

        object GetInstance(Type key);
    }
}

namespace strange.extensions.context.api
{
    /// <summary>MANUAL_MAPPING skips mapBindings and the view sweep; MANUAL_LAUNCH skips Launch.</summary>
    [Flags]
    public enum ContextStartupFlags
    {
        AUTOMATIC = 0,
        MANUAL_MAPPING = 1,
        MANUAL_LAUNCH = 2,
    }

    public interface IContext
    {
    }
}

namespace strange.extensions.pool.impl
{
    public class Pool<T>
    {
    }
}
