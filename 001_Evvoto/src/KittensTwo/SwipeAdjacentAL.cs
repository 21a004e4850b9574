/*
 * Swipe variant with the heavy slash sound whose hit passes the enemy to
 * CallDoActionOnAdjacentKittens.
 */
using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Does damage to primary target and adjacent targets
	/// </summary>
	public class SwipeAdjacentAL : SwipeAttackAL
	{
		protected override SoundIdentifier SwipeSound
		{
			get
			{
				return SoundIdentifier.ATTACK_HIT_SLASH_HEAVY;
			}
		}

		protected override void PerformHit ()
		{
			CallDoActionOnAdjacentKittens(EnemyKitten);
		}

		protected override void DoActionOnAdjacentKitten (IBattleKitten kitten, bool isKittenOnTheLeft)
		{
            BattleKittenView enemyView = ViewOfKitten(kitten);
            
            enemyView.HitAnimationType = HitAnimationType.Default;
            
            // Each kitten handed back takes a physical attack at half the SecondaryMultiplier, so
            // 1.2 becomes 0.6, then plays a basic hit effect and turns to face the attacker.
            Kitten.DoPhysicalAttackTo(kitten, Kitten.SecondaryMultiplier * 0.5f, true, true);
			
			FXPool.PlayBasicHit(enemyView);
            
            enemyView.LookAt(transform.position);
		}
	}
}
