using Evvoto.Framework;
using Evvoto.KittensTwo;
using strange.extensions.command.impl;

namespace Evvoto.KittensTwo
{
    /// <summary>
    /// Loads saved progress from disk when a save exists. Otherwise it requests the initial
    /// progress.
    /// </summary>
    public class LoadGameProgressCommand : Command
    {

        [Inject]
        public IGameProgressUpdater Updater { get; set; }

        [Inject]
        public Evvoto.Framework.IGameLoader GameLoader{ get; set; }

        [Inject]
        public LoadingSignals.NeedToLoadInitialGameProgress NeedToLoadInitialGameProgress { get; set; }

        [Inject]
        public LoadingSignals.ErrorLoadingGameProgressFromDisk SignalLoadGameProgressFailed { get; set; }

        [Inject]
        public LoadingSignals.FinishedLoadingRegularGameProgress FinishedLoadingRegular { get; set; }

        [Inject]
        public LoadingSignals.GameProgressUpdatedSignal NeedToUpdateGameProgress { get; set; }


        public override void Execute()
        {
            
            if (GameLoader.HasSavedGame)
            {
                // The `as` cast yields null if the loaded object is not an IKTGameProgress, and
                // null is then dispatched. A save that fails to load (its signature doesn't
                // match, or it doesn't parse) goes to the restore path.
                IKTGameProgress game;
                try
                {
                    game = GameLoader.LoadGame() as IKTGameProgress;
                }
                catch (System.Exception e)
                {
                    BFDebug.NotUsed(e);
                    SignalLoadGameProgressFailed.Dispatch();
                    return;
                }
                FinishedLoadingRegular.Dispatch(game);
            }
            else { 
                NeedToLoadInitialGameProgress.Dispatch();
            }

        }
    }
}
