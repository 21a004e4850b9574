/*
 * A bop attack that also adds a damage-over-time effect to the struck enemy.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class BopPoisonAL : BopAttackAL
	{
		public BopPoisonAL()
		{
			
		}
		
		protected override void PerformHit()
		{
			float multiplier = Kitten.SecondaryMultiplier;
			multiplier *= 1.0f - ((float)EnemyKitten.PhysicalDefense * 0.01f);
			// For example, multiplier 0.5, defense 20 and attack 100 give 0.5 × 0.8 = 0.4, then
			// 100 × 0.4 = 40, which is halved to 20.
			int damage = (int)((float)(Kitten.PhysicalAttack) * multiplier) / 2;
			EnemyKitten.AddEffect(new DamageOverTimeBE(EnemyKitten, 2u, damage));
		}
	}
}
