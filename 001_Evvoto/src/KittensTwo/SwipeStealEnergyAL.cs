using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Does damage to primary target and steals energy from highest target
	/// </summary>
	public class SwipeStealEnergyAL : SwipeAttackAL
	{
		/// <summary>
		/// Swipe that takes energy from the enemy holding the most, replacing the target picked by
		/// the base.
		/// </summary>
		public override void Run ()
		{
			base.Run();

			// Find the kitten to steal from

			var highestEnergyEnemy = Kitten.EnemyWithHighestEnergy;
			// Overrides EnemyView after base.Run, so the energy is taken from this kitten.
			EnemyView = ViewOfKitten(highestEnergyEnemy);
		}

		protected override void PerformHit()
		{
			// No enemy view means no target to drain, so nothing happens.
			if (EnemyView == null)
				return;

			// Multiplier 0.5 with magic attack 30 moves 15 energy from the enemy to the caster.
			uint amountToSteal = (uint)(Kitten.MagicalAttack * Kitten.SecondaryMultiplier);

			// Steal the energy away and apply it to the current kitten

			EnemyView.Kitten.Energy -= amountToSteal;
			
			Kitten.Energy += amountToSteal;
		}
	}
}
