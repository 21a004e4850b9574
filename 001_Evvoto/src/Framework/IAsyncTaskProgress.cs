namespace Evvoto.Framework
{
    public interface IAsyncTaskProgress<T>
    {
        void Report(T value);
    }
}
