/*
 * Requests the starting game progress from the backend. On success it dispatches the loaded
 * progress, and on failure it dispatches the backend-error signal.
 */
using Evvoto.Framework;
using Evvoto.KittensTwo;
using strange.extensions.command.impl;

namespace Evvoto.KittensTwo
{
    public class LoadInitialGameProgressCommand : Command
    {
        [Inject]
        public IBackend Backend { set; get; }

        [Inject]
        public Evvoto.Framework.IGameLoader GameLoader { get; set; }

        [Inject]
        public LoadingSignals.ErrorLoadingBackendInitialGameProgress SignalBackendError { get; set; }

        [Inject]
        public LoadingSignals.FinishedLoadingInitialGameProgress SignalLoadGameProgressFinished { get; set; }

        public override void Execute()
        {
            BFDebug.Trace();
            // Retain holds the command open across the asynchronous request. Release runs after
            // either signal, so the command is freed on both paths.
            Retain();
            Backend
                .GetInitialGameProgress()
                .Then((IAsyncTask<IKTGameProgress> task) => {

                    if( task.IsSuccess ){
                        SignalLoadGameProgressFinished.Dispatch(task.Result);
                    }
                    else {
                        SignalBackendError.Dispatch();
                    }

                    Release();

                });
        }

    }
}
