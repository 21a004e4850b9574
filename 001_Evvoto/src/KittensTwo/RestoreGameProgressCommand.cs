/*
 * Handles a failed progress load by showing an error popup. Once the popup runs its action, it
 * either loads the backup or falls back to initial progress, depending on whether a backup exists.
 */
using Evvoto.Framework;
using strange.extensions.command.impl;
using System;

namespace Evvoto.KittensTwo
{
    public class RestoreGameProgressCommand : Command
    {

        [Inject]
        public IGameLoader Loader { get; set; }

        [Inject]
        public IMessagePopup Popup { get; set; }

        [Inject]
        public LoadingSignals.NeedToLoadInitialGameProgress NeedLoadInitialGameProgressSignal { get; set; }

        [Inject]
        public LoadingSignals.FinishedLoadingBackupGameProgress BackupLoadedSignal { get; set; }

        /// <summary>
        /// If loading the backup throws, this also falls back to initial progress. A backup that
        /// loads but is not an IKTGameProgress is dispatched as null by the as-cast.
        /// </summary>
        private void LoadBackup(){

            try
            {
                IKTGameProgress game = Loader.LoadBackup() as IKTGameProgress;
                BackupLoadedSignal.Dispatch(game);
            }
            catch (Exception e)
            {
                BFDebug.NotUsed(e);
                NeedLoadInitialGameProgressSignal.Dispatch();
            }

        }

        public override void Execute()
        {

            if (Loader.HasBackup)
            {

                // Loading is deferred into the popup's callback, so nothing is loaded until the
                // popup invokes the action.
                Action action = new Action(()=> {
                    LoadBackup();
                });

                Popup.Open("There was an error loading your game progress. We found a backup and we will try to load it.", "Error loading game!", action);

            }
            else
            {
                // With no backup, the only recovery is a restart from initial progress, again
                // deferred until the popup runs the action.
                Action action = new Action(() => {
                    NeedLoadInitialGameProgressSignal.Dispatch();
                });
                Popup.Open("There was an error loading your game progress. We need to start the game from zero.", "Error loading game!", action);
            }

        }
    }
}
