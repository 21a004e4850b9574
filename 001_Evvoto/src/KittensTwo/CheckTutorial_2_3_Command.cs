/*
 * Each Execute advances the first unfinished of tutorials 2-3, 2-4 and 2-5, in that order. The
 * first two steps create a kitten from definition 1 or 3, set its starting levels, add it to the
 * hero, mark the step finished and open KittenUnlockView on it. The last step only marks itself
 * finished and dispatches the chest-open-failed signal.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;

	public class CheckTutorial_2_3_Command : CheckTutorial_Command
	{
		[Inject] public IHero Hero { get; set; }

		[Inject] public BattleSignals.BattleOpenChestFailed SignalBattleOpenChestFailed { get; set; }
		[Inject] public IEntitiesFactory EntitiesFactory { get; set; }

		public override void Execute()
		{
			if (!Tutorials.HasFinishedTutorial(2, 3))
			{
				IKitten kitten = EntitiesFactory.CreateEntity<IKitten, KittenDef>(1);

				// Evolution starts at the numeric value of the definition's Rarity, while
				// promotion and level start at 1.
				kitten.EvolutionLevel = (uint) kitten.Definition.Rarity;
				kitten.PromotionLevel = 1;
				kitten.Level = 1;

				Hero.AddUnlockedKitten(kitten);
				
				// Marking 2-3 finished here is what makes the next Execute fall through to the 2-4
				// branch.
				Tutorials.FinishedTutorial(2, 3);
				KittenUnlockView kittenUnlockview = Screen.Open<KittenUnlockView>();
				kittenUnlockview.SelectedKitten = kitten;
			}
			else if (!Tutorials.HasFinishedTutorial(2, 4))
			{
				IKitten kitten = EntitiesFactory.CreateEntity<IKitten, KittenDef>(3);
				kitten.EvolutionLevel = (uint) kitten.Definition.Rarity;
				kitten.PromotionLevel = 1;
				kitten.Level = 1;

				Hero.AddUnlockedKitten(kitten);

				Tutorials.FinishedTutorial(2, 4);			
				KittenUnlockView kittenUnlockview = Screen.Open<KittenUnlockView>();
				kittenUnlockview.SelectedKitten = kitten;
			}
			else if (!Tutorials.HasFinishedTutorial(2, 5))
			{
				Tutorials.FinishedTutorial(2, 5);
				SignalBattleOpenChestFailed.Dispatch();
			}
		}
	}
}
