namespace Evvoto.KittensTwo
{
	using strange.extensions.command.impl;
	using UnityEngine;
	
	/// <summary>
	/// Command injected with a damage amount and the battle stats; its ToString returns a fixed
	/// label that shows no field values.
	/// </summary>
	public class UpdateBattleStatsWithKittenDidDamageCommand : Command
	{
		[Inject] public uint DamageDone { get; set; }
		[Inject] public IBattleStats BattleStats { get; set; }

		public override void Execute()
		{

		}

		public override string ToString()
		{
			return string.Format("[UpdateBattleStatsWithKittenDidDamageCommand: ]");
		}
	}
}
