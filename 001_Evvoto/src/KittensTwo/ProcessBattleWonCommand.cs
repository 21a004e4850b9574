/*
 * Applies a won battle. It marks the location won, updates elite chances and best stars, and adds
 * the loot to the inventory. It gives XP to the hero and to each kitten in the player team, counts
 * the daily win, charges the location's energy, banks the reward's coins and catnip, and sends a
 * CompleteNode analytics event.
 */
namespace Evvoto.KittensTwo
{
	using System;
	using Evvoto.Framework;
	using strange.extensions.command.impl;
	using System.Collections.Generic;
	
	public class ProcessBattleWonCommand : Command
	{
		[Inject] public IBattleStats BattleStats { get; set; }
		[Inject] public IWorld World { get; set; }
		[Inject] public IInventory Inventory { get; set; }
		[Inject] public IHero Hero { get; set; }	
		[Inject] public IBank Bank { get; set; }
		[Inject] public IAnalyticsHub AnalyticsHub { get; set; }

		public override void Execute()
		{
			
			
			World.CurrentLocation.IsWon = true;

			if (World.CurrentLocation.IsElite)
			{
				World.CurrentLocation.DecreaseChancesLeft();
				// Keeps the best result: with 2 stars stored and 1 won, the location stays at 2.
				World.CurrentLocation.Stars = Math.Max(World.CurrentLocation.Stars, BattleStats.StarsWon);
			}

			foreach (ILoot loot in BattleStats.Loots)
			{
				Inventory.AddLoot(loot);
			}

			Hero.AddXp(BattleStats.HeroXPWon);

			foreach (IKitten kitten in BattleStats.Battle.PlayerTeam.ActualKittens)
			{
				kitten.AddXP(BattleStats.KittensXPWon);
			}
		
			
			Hero.BattlesWonThisDay ++;
			// Energy is charged from the location's own cost, unlike the fixed cost on a loss.
			Hero.UseEnergy(World.CurrentLocation.EnergyCost);

			Bank.AddCoins(BattleStats.Reward.Coins);
			Bank.AddCatnip(BattleStats.Reward.Catnip);

			AnalyticsHub.NewEvent("CompleteNode", new Dictionary<string, object>
			{
				{ "NodeId", World.CurrentLocation.Code },
				{ "Victory", true },
				{ "HeroLevel", Hero.Level }
			});
		}
	}
}
