/*
 * Dispatches the loading-complete signal. LoadingMediator listens for it and speeds up the loading
 * view's progress.
 */
using strange.extensions.command.impl;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class FinishLoadingProcessCommand : Command
    {
        [Inject]
        public LoadingSignals.LoadingProcessIsComplete LoadingProcessIsComplete { get; set; }

        public override void Execute()
        {
            LoadingProcessIsComplete.Dispatch();
        }
    }
}
