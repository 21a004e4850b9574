/*
 * Reports only whether an asynchronous operation succeeded; IAsyncTask builds on it.
 */
namespace Evvoto.Framework
{
    public interface IAsyncTaskResult
    {
        bool IsSuccess { get; }
    }
}
