/*
 * Fills the battle stats for the current location with a reward entity created from its reward
 * definition and a kitten XP amount derived from region and order.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;
	using strange.extensions.command.impl;

	public class CreateBattleStatsCommand : Command
	{
		[Inject] public IEntitiesFactory EntitiesFactory { get; set; }
		[Inject] public IBattleStats BattleStats { get; set; }
		[Inject] public IWorld World { get; set; }

		public override void Execute ()
		{
			ILocation location = World.CurrentLocation;
			LocationDef locationDef = location.Definition;
			
			IReward reward = EntitiesFactory.CreateEntity<IReward, RewardDef>(locationDef.RewardDef);

			BattleStats.Reward = reward;
			// Region 2 and order 3 give 2 * 10 + 3 + 100 = 123 XP.
			BattleStats.KittensXPWon = (uint) (location.RegionDef.RegionNumber * 10 + location.Definition.OrderInRegion + 100);
		}
	}
}
