using UnityEngine;

namespace Evvoto.KittensTwo
{
    /// <summary>
	/// Kitten's tailflip
    /// 
    /// Inherits from tailflip attack
    /// Increases kitten's damage on next turn
	/// </summary>
    public class TailFlipIncreasedDamageAL : TailFlipAttackAL
    {
		protected override void PerformHit ()
		{
			// Multiplier 0.5 with magic 60 and physical 90 gives 45.
			var dmgBoost = (int)(Kitten.SecondaryMultiplier * Mathf.Max((float)Kitten.MagicalAttack, (float)Kitten.PhysicalAttack));
			// Lasts one turn on the caster, so it helps the next attack.
			Kitten.AddEffect(new DamageBuffBE(Kitten, 1, dmgBoost));

			var particle = CreateControlledParticle("Buff Power 1");
			particle.SetPosition(KittenView.Position);
			particle.Play();

	        SoundPlayer.PlaySound(SoundIdentifier.BUFF_POWER_1);
		}    
    }
}
