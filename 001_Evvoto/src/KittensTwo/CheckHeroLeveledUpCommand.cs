/*
 * Checks the hero's level-up flag: if set, it clears the flag and opens the level-up screen,
 * otherwise it dispatches the finished signal.
 */
using strange.extensions.command.impl;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class CheckHeroLeveledUpCommand : Command
    {
        #region Injected properties
        [Inject]
        public IHero Hero { get; set; }

        [Inject]
        public IScreen Screen { get; set; }

        [Inject]
        public RegionSignals.CheckHeroLeveledUpFinished CheckHeroLeveledUpFinishedSignal { get; set; }
        #endregion

        public override void Execute()
        {
            if (Hero.HasLeveledUp)
            {
                // Clearing the flag before opening the screen keeps a later run of this command
                // from showing the same level-up twice.
                Hero.HasLeveledUp = false;
                Screen.Open <HeroUpView>();
            }
            else
            {
                CheckHeroLeveledUpFinishedSignal.Dispatch();
            }
        }

    }
}
