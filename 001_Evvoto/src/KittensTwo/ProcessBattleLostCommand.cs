/*
 * Applies a lost battle: it charges the hero the fixed lost-battle energy cost and sends a
 * CompleteNode analytics event with the location code, Victory false and the hero level.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;
	using strange.extensions.command.impl;
	using System.Collections.Generic;
	
	public class ProcessBattleLostCommand : Command
	{
		[Inject] public IBattleStats BattleStats { get; set; }
		[Inject] public IWorld World { get; set; }
		[Inject] public IInventory Inventory { get; set; }
		[Inject] public IHero Hero { get; set; }
		[Inject] public IAnalyticsHub AnalyticsHub { get; set; }

		public override void Execute()
		{
			Hero.UseEnergy(Constants.Battle.BattleLostEnergyCost);

			// Uses the same event name as the won path; only the Victory field tells the two
			// apart.
			AnalyticsHub.NewEvent("CompleteNode", new Dictionary<string, object>
			{
				{ "NodeId", World.CurrentLocation.Code },
				{ "Victory", false },
				{ "HeroLevel", Hero.Level }
			});
		}
	}
}
