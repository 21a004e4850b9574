/*
 * Plays a dance ultimate that gives each ally a heal-over-time effect. The public DanceAL_ methods
 * step the expression, sound and stage lighting through the dance. DanceAL_Part2 starts the pass
 * over allies, and DanceAL_End sends the kitten back to idle after 0.2 s.
 */
using System.Collections;

using UnityEngine;

namespace Evvoto.KittensTwo {
	public class RegenSongAttackAL : KittenAnimationLogic {
		private int KittenCurrent {
			get;
			set;
		}

		public RegenSongAttackAL() { }

		public void DanceAL_Part1() {
			KittenView.SetExpression( ExpressionType.CHEEKY );
		}

		public void DanceAL_Part2() {
			KittenView.SetExpression( ExpressionType.MEOW );
			SoundPlayer.PlaySound( SoundIdentifier.CAT_MEOW_1 );
			
			StartCoroutine( CallDoActionOnKittens( Kitten.AllAllies, 0.165F ) );
		}

		public void DanceAL_Part3() {
			KittenView.SetExpression( ExpressionType.HAPPY );
			BattleView.LightenStage( 0.5F );
		}

		public void DanceAL_Shake() {
			SoundPlayer.PlaySound( SoundIdentifier.SHAKE );
		}

		public void DanceAL_End() {
			KittenView.SetExpression( ExpressionType.NORMAL );
			StartCoroutine( ReturnToIdleDelay() );
		}

		public override void Run() {
			base.Run();

			KittenCurrent = 0;

			KittenView.SetRotationTarget( KittenView.OriginalRot );
			RunAnimation( "Dance", 0.05F );
			
			BattleView.HighlightKitten( KittenView );
			// The stage stays darkened from Run until DanceAL_Part3 lightens it.
			BattleView.DarkenStage( 0.45F );
		}

		protected override void DoActionOnKitten( IBattleKitten kitten, bool isLastKitten ) {
			if ( kitten == null ) {
				return;
			}

			SoundPlayer.PlaySound( SoundIdentifier.BUFF_HP );

			BattleKittenView kittenView = ViewOfKitten( kitten );
			
			ParticleControl buffPC = CreateControlledParticle( "Buff Regen" );
			buffPC.SetPosition(kittenView.OriginalPos);
			buffPC.Play();
			kittenView.Glow( GlowColour.GREEN, 0.75F );
			
			// The heal scales with the target's own total hit points and is truncated to an int.
			// For example, 500 HP with a multiplier of 0.15 gives 75, and 333 HP with 0.1 gives
			// 33.
			int healAmount = (int)( ((float)kitten.TotalHitPoints)*Kitten.UltimateMultiplier );
			kitten.AddEffect( new HealOverTimeBE( kitten, 3, healAmount ) );

			KittenCurrent++;
		}

		private IEnumerator ReturnToIdleDelay() {
			yield return new WaitForSeconds( 0.2F );
			KittenView.ReturnToIdle();
		}

	}
}
