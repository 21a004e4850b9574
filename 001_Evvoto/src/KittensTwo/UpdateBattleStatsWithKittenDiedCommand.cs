namespace Evvoto.KittensTwo
{
	using strange.extensions.command.impl;
	
	/// <summary>
	/// Passes the injected kitten that died to BattleStats.KittenDied.
	/// </summary>
	public class UpdateBattleStatsWithKittenDiedCommand : Command
	{
		[Inject] public IBattleKitten Kitten { get; set; }
		[Inject] public IBattleStats BattleStats { get; set; }

		public override void Execute()
		{
			BattleStats.KittenDied(Kitten);
		}
	}
}
