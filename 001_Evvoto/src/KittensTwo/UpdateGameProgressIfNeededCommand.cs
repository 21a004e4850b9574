/*
 * Asks the updater whether the loaded game progress needs updating, and only then updates it in
 * place and dispatches the updated-progress signal with it. When no update is needed, nothing is
 * dispatched.
 */
using Evvoto.KittensTwo;
using strange.extensions.command.impl;

namespace Evvoto.KittensTwo
{
    public class UpdateGameProgressIfNeededCommand : Command
    {
        [Inject]
        public IKTGameProgress GameProgress { get; set; }

        [Inject]
        public IGameProgressUpdater Updater { get; set; }

        [Inject]
        public LoadingSignals.GameProgressUpdatedSignal NeedToUpdateGameProgress { get; set; }

        [Inject]
        public LoadingSignals.FinishedLoadingRegularGameProgress SignalLoadGameProgressFinished { get; set; }

        [Inject]
        public LoadingSignals.GameProgressUpdatedSignal UpdatedSignal { get; set; }
        

        public override void Execute()
        {
           
            if( Updater.NeedsToUpdateGameProgress(GameProgress)){
                Updater.UpdateGameProgress(GameProgress);
                // The same injected instance that was checked and updated is the one dispatched.
                UpdatedSignal.Dispatch(GameProgress);
            }
            
        }
    }
}
