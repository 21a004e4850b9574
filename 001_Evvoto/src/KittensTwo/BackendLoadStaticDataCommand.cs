/*
 * Fetches the static definition data from the backend as one JSON string, loads it into the
 * injected definitions container, and reports the outcome through one of two loading signals. A
 * failed request and an exception while loading the definitions both end in the same backend-error
 * signal, so listeners handle one failure path.
 */
using Evvoto.Framework;
using Evvoto.KittensTwo;
using strange.extensions.command.impl;
using System;

namespace Evvoto.KittensTwo
{
    public class BackendLoadStaticDataCommand : Command
    {

        [Inject]
        public IBackend Backend { set; get; }

        [Inject]
        public IDefinitionsContainer DefinitionsContainer { get; set; }

        [Inject]
        public LoadingSignals.ErrorLoadingBackendStaticData SignalBackendError { get; set; }

        [Inject]
        public LoadingSignals.FinishedLoadingStaticData StaticDataLoaded { get; set; }

        [Inject]
        public IDefinitionsContainerLoader ContainerLoader { get; set; }

        public override void Execute()
        {
            // Retain keeps the command alive until the asynchronous callback runs. Release at the
            // end of the callback runs on the success path and on both failure paths.
            Retain();
            Backend
                .GetStaticDataAsJsonString()
                .Then((IAsyncTask<string> task) => {

                    if (task.IsSuccess)
                    {
                        try
                        {
                            ContainerLoader.LoadDefinitionsFromMultipleDefSpecs(task.Result, DefinitionsContainer);
                            // This is dispatched only after the container is filled, so listeners
                            // can read definitions right away.
                            StaticDataLoaded.Dispatch();
                        }
                        catch ( Exception e) 
                        {
                            BFDebug.NotUsed(e);
                            SignalBackendError.Dispatch();
                        }
                        
                    }
                    else
                    {
                        SignalBackendError.Dispatch();
                    }
                    
                    Release();
                });
        }
    }
}
