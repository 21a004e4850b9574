/*
 * Sets up the loading phase as a StrangeIoC context. It binds signals, maps the loading view to
 * its mediator, and chains the commands each signal triggers. On launch it dispatches the start
 * signal. That signal configures the disk loader, loads static data and connects to the store.
 * Later signals route regular, initial or backup game progress to save and finish commands, and
 * route errors to a critical-error or restore command.
 */
using UnityEngine;
using Evvoto.Framework;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace Evvoto.KittensTwo
{
    public class LoadingContext : KTContext
    {
        public LoadingContext(MonoBehaviour view) : base(view)
        {
        }
        
        public LoadingContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }
                
        protected override void BindNonCommandSignals(IInjectionBinder binder)
        {
            base.BindNonCommandSignals(binder);
            // ToSingleton makes every injection of this signal share one instance, so a dispatch
            // reaches every listener.
            binder.Bind<LoadingSignals.LoadingProcessIsComplete>().ToSingleton();
        }
                        
        protected override void BindViewsAndMediators(IMediationBinder binder)
        {
            base.BindViewsAndMediators(binder);
            binder.Bind<LoadingView>().To<LoadingMediator>();
        }
        
        protected override void BindCommands(ICommandBinder binder)
        {            
            base.BindCommands(binder);
            // InSequence starts each command only after the previous one finishes. Once drops the
            // binding after its first dispatch.
            binder.Bind<ApplicationSignals.LoadingContextStart>().To<ConfigureDiskGameLoaderCommand>().Once().
                To<BackendLoadStaticDataCommand>().Once().
                To<ConnectToStoreCommand>().Once().InSequence();
                            
            binder.Bind<LoadingSignals.FinishedLoadingStaticData>().To<LoadGameProgressCommand>();
            binder.Bind<LoadingSignals.NeedToLoadInitialGameProgress>().To<LoadInitialGameProgressCommand>();
            
            binder.Bind<LoadingSignals.FinishedLoadingRegularGameProgress>().To<UpdateGameProgressIfNeededCommand>().Once().
                To<FinishLoadingProcessCommand>().Once().InSequence();
            // Initial progress also writes its metadata before finishing. The backup path below
            // saves without metadata.
            binder.Bind<LoadingSignals.FinishedLoadingInitialGameProgress>().To<SaveGameCommand>().Once().
                To<SaveGameProgressMetadata>().Once().
                To<FinishLoadingProcessCommand>().Once().InSequence();
            binder.Bind<LoadingSignals.FinishedLoadingBackupGameProgress>().To<SaveGameCommand>().Once().
                To<FinishLoadingProcessCommand>().Once().InSequence();
            binder.Bind<LoadingSignals.GameProgressUpdatedSignal>().To<SaveGameCommand>().Once().
                To<SaveGameProgressMetadata>().Once().InSequence();
            
            binder.Bind<LoadingSignals.ErrorLoadingBackendInitialGameProgress>().To<ShowCriticalErrorCommand>();
            binder.Bind<LoadingSignals.ErrorLoadingGameProgressFromDisk>().To<RestoreGameProgressCommand>();
            binder.Bind<LoadingSignals.ErrorLoadingBackendStaticData>().To<ShowCriticalErrorCommand>();
            
            binder.Bind<LoadingViewSignals.FinishedShowingProgress>().To<OpenHomeCommand>().InSequence();
        }
        
        public override void Launch()
        {
            // The base launch runs first so the bindings exist before the start signal is resolved
            // and dispatched.
            base.Launch();
            
            ApplicationSignals.LoadingContextStart loadingContextStart = injectionBinder.GetInstance<ApplicationSignals.LoadingContextStart>();
            loadingContextStart.Dispatch();
        }
    }
}
