using UnityEngine;

namespace Evvoto.KittensTwo
{
    /// <summary>
	/// Swipe Stun Attack Animation Logic.
    /// 
    /// Inherits from Swipe Attack
    /// Stuns all adjacent enemies, with 20% chance of success each
	/// </summary>
    public class SwipeStunAdjacentAL : SwipeAttackAL
    {	
    	
    	/// <summary>
    	/// Heavy slash sound instead of the base swipe sound.
    	/// </summary>
    	protected override SoundIdentifier SwipeSound
        {
    		get
            {
    			return SoundIdentifier.ATTACK_HIT_SLASH_HEAVY;
    		}
    	}

    
    	
    	protected override void PerformHit ()
        {
    		// Deal physical damage to target and stun all the enemies adjacent on the field
			
			EnemyView.HitAnimationType = HitAnimationType.Default;

			// The primary target takes full multiplier damage before the neighbour stun rolls.
			Kitten.DoPhysicalAttackTo(EnemyKitten, Kitten.SecondaryMultiplier, true, true);

			// Each neighbour then rolls its own stun chance.
			CallDoActionOnAdjacentKittens(EnemyKitten);
    	}

    	protected override void DoActionOnAdjacentKitten (IBattleKitten kitten, bool isKittenOnTheLeft)
        {    			
            // 20% chance for stun
    		
    		var randChance = Random.Range(0, 100);
            
    		// Random.Range(0, 100) gives 0 to 99, so values below 20 give a 20 percent chance.
    		if (randChance < 20)
            {
    			kitten.AddEffect(new StunBE(kitten, 1));
                
                // Particle and sound play only when the stun actually lands.
                var particle = CreateControlledParticle("Debuff Stun");
                particle.SetPosition(ViewOfKitten(kitten).OriginalPos);
                particle.Play();
                
                SoundPlayer.PlaySound(SoundIdentifier.DEBUFF_STUN);
    		}
    	}
    }
}
