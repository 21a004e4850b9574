/*
 * Reports progress by dispatching each value on ProgressChangedSignal, which must be assigned
 * before Report is called.
 */
using strange.extensions.signal.impl;

namespace Evvoto.Framework
{
    public class SignalDispatcherProgress<T> : IAsyncTaskProgress<T>
    {
        public SignalDispatcherProgress()
        {}
        
        public void Report(T value)
        {
            BFDebug.AssertNotNull(this.ProgressChangedSignal);
            this.ProgressChangedSignal.Dispatch(value);
        }

        public Signal<T> ProgressChangedSignal { get; set; }
    }
}
