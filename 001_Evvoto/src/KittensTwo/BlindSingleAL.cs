/*
 * Tries to blind one random enemy. After the shared cast visuals, a percentage roll against the
 * caster's secondary chance decides between adding a blind effect and showing a miss at the
 * enemy's position.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class BlindSingleAL : CastBuffAL
	{
		public BlindSingleAL()
		{
			
		}

		protected override bool IsActingOnAllies
		{
			get { return false; }
		}
		
		protected override string BuffEffectName
		{
			get { return "Debuff Blind"; }
		}

		protected override SoundIdentifier BuffSound
		{
			get { return SoundIdentifier.DEBUFF_POISON; }
		}
		
		protected override GlowColour GlowColour
		{
			get { return GlowColour.RED; }
		}

		protected override void DoActionOnKitten(IBattleKitten kitten, bool isLastKitten)
		{
			base.DoActionOnKitten(kitten, isLastKitten);

			if(kitten == null)
			{
				return;
			}
			
			// The integer Random.Range excludes 100, so rolls run from 0 to 99. A chance of 30
			// succeeds on 30 of the 100 values, and a chance of 100 or more always succeeds.
			if(Random.Range(0, 100) < Kitten.SecondaryChanceFor(EnemyKitten))
			{
				kitten.AddEffect(new BlindBE(kitten, 1u));
			}
			else
			{
				BattleView.ShowMiss(EnemyView.Position);
			}
		}
	}
}
