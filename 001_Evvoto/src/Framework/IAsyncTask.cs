/*
 * An asynchronous operation with a success flag and a continuation callback; the generic form also
 * carries a typed result.
 */
using System;

namespace Evvoto.Framework
{
    public interface IAsyncTask : IAsyncTaskResult
    {
        void Then(Action<IAsyncTask> action);
    }

    public interface IAsyncTask<T> : IAsyncTask
    {
        T Result { get; }
        void Then(Action<IAsyncTask<T>> action);
    }
}
