/*
 * Resolves the treat chest after a won battle. Until tutorial 2-2 is finished, it zeroes both XP
 * values and only dispatches Check_Tutorial_2_2. Otherwise it opens the reward's treat chest if
 * there is one. Loot resets the region's no-treat counter; an empty result increments the counter
 * and grants coins or catnip instead. Either way the success signal is dispatched, and a reward
 * without a chest dispatches the failure signal.
 */
namespace Evvoto.KittensTwo
{
	using System;
	using System.Collections.Generic;
	using strange.extensions.command.impl;
	using Evvoto.Framework;

	public class TryToOpenTreatChestForBattleWonCommand : Command
	{
		[Inject] public ITutorials Tutorials { get; set; }
        [Inject] public IBattle Battle { get; set; }
		[Inject] public IBattleStats BattleStats { get; set; }
		[Inject] public IWorld World { get; set; }

		[Inject] public TutorialSignals.Check_Tutorial_2_2 SignalCheck_Tutorial_2_2 { get; set; }
		[Inject] public BattleSignals.BattleOpenChestFailed SignalBattleOpenChestFailed { get; set; }
		[Inject] public BattleSignals.BattleOpenChestSucceeded SignalBattleOpenChestSucceeded { get; set; }

		public override void Execute()
		{
			BFDebug.AssertNotNull(BattleStats, null);
			BFDebug.AssertNotNull(BattleStats.Reward, null);

			if (!Tutorials.HasFinishedTutorial(2, 2))
			{
				BattleStats.KittensXPWon = 0;
				BattleStats.HeroXPWon = 0;
				SignalCheck_Tutorial_2_2.Dispatch();
				return;
			}

			TreatChestDef treatChestDef = BattleStats.Reward.TreatChestOrNull;
			if (treatChestDef != null)
			{
				List<ILoot> lootsFromChest = treatChestDef.TryToOpen();

				BattleStats.Reward.LootsWonByOpeningTreatChest = lootsFromChest;
				// A null result counts the same as an empty list.
				if (lootsFromChest != null && lootsFromChest.Count > 0)
				{
					World.CurrentRegion.ChestsOpenedWithoutTreats = 0;
				}
				else
				{
					World.CurrentRegion.ChestsOpenedWithoutTreats++;

					// Integer Range excludes its maximum, so this is a coin flip between 50 to 100
					// coins and 1 to 3 catnip.
					if (UnityEngine.Random.Range(0, 2) == 0)
					{
						BattleStats.Reward.CoinsWonByOpeningTreatChest = (uint)UnityEngine.Random.Range(50, 101);
					}
					else
					{
						BattleStats.Reward.CatnipWonByOpeningTreatChest = (uint)UnityEngine.Random.Range(1, 4);
					}
				}

				SignalBattleOpenChestSucceeded.Dispatch(treatChestDef, lootsFromChest);
			}
			else
			{
				SignalBattleOpenChestFailed.Dispatch();
			}
		}
	}
}
