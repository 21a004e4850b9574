/*
 * Task objects that run their work synchronously inside the constructor and record the outcome, so
 * Then calls its continuation at once. The non-generic form catches any exception and marks
 * failure, in which case Then skips the action. The generic form stores the function's result and
 * marks success.
 */
using System;

namespace Evvoto.Framework
{    
    public class LocalBackendAsyncTask : IAsyncTaskResult, IAsyncTask
    {
        protected LocalBackendAsyncTask()
        {}
        public LocalBackendAsyncTask(Action action)
        {
            this.Task = action;
            try
            {
                this.Task();
                this.IsSuccess = true;
            }
            catch(Exception e)
            {
                BFDebug.NotUsed(e);
                this.IsSuccess = false;
            }
        }
        
        private Action Task { get; set; }

        public bool IsSuccess { get; protected set; }

        public bool IsError
        {
            get { return !this.IsSuccess; }
        }

        public void Then(Action<IAsyncTask> action)
        {
            if (this.IsSuccess)
                action(this);
        }
    }

    public class LocalBackendAsyncTask<T> : LocalBackendAsyncTask, IAsyncTask<T>
    {
        public LocalBackendAsyncTask(Func<T> t)
        {
            this.Task = t;
            // Unlike the base constructor, nothing is caught here, so an exception from the
            // function leaves the constructor.
            this.Result = this.Task();
            this.IsSuccess = true;
        }

        private Func<T> Task { get; set; }

        public T Result { get; private set; }

        public void Then(Action<IAsyncTask<T>> action)
        {
            BFDebug.AssertNotNull(action);
            action(this);
        }
    }    
}
