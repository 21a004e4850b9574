/*
 * Headbutt variant whose hit passes the enemy to CallDoActionOnAdjacentKittens, and each kitten
 * handed back takes a physical attack with a basic hit effect.
 */
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class HeadbuttAdjacentAL : HeadbuttAttackAL
	{
		protected override void PerformHit ()
		{
			CallDoActionOnAdjacentKittens(EnemyKitten);	
		}

		protected override void DoActionOnAdjacentKitten (IBattleKitten kitten, bool isKittenOnTheLeft)
		{
            BattleKittenView enemyView = ViewOfKitten(kitten);
            
            enemyView.HitAnimationType = HitAnimationType.Default;
            
            // Half the SecondaryMultiplier is used, so 1.2 becomes 0.6.
            Kitten.DoPhysicalAttackTo(kitten, Kitten.SecondaryMultiplier * 0.5f, true, true);
			
			FXPool.PlayBasicHit(enemyView);
            
            enemyView.LookAt(transform.position);
		}
	}
}
