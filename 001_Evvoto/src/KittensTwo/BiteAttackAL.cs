/*
 * Runs a bite attack on top of the move-and-attack base: the overrides set how far, how long and
 * in what range the kitten approaches, and EndMoveAndAttack switches to the "Bite" animation.
 * BiteAL_BiteStart spawns a bite effect in front of the kitten and fades it in. BiteAL_BiteHit
 * applies a critical buff, the attack, shake, sound and hit effect, then starts BiteFinishDelay,
 * which fades the bite out, destroys it and returns to idle. BiteStart must run before BiteHit,
 * since the fade-out uses BiteEffect, BiteMesh and BiteColour, which only CreateBite sets.
 */
using UnityEngine;
using System.Collections;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Bite attack animation logic.
	/// Kitten moves slowly towards the target and bites it firmly
	/// </summary>
	public class BiteAttackAL : MoveAndAttackAnimationLogic 
	{
		private const string BiteMeshStr = "biteMouth";
		
		private GameObject BiteEffect { get; set; }
		private Renderer BiteMesh { get; set; }
		
		private Color BiteColour { get; set; }

		public void BiteAL_BiteStart()
		{
			CreateBite();
			KittenView.SetExpression(ExpressionType.HAPPY);
		}

		public void BiteAL_BiteHit()
		{
			// The buff goes on the attacker before the damage call, with a strength of
			// CriticalChance truncated to an int.
			Kitten.AddEffect(new CriticalBuffBE(Kitten, 1, (int)Kitten.CriticalChance));

            EnemyView.HitAnimationType = HitAnimationType.Default;
            
            Kitten.DoPhysicalAttackTo(EnemyKitten, Kitten.UltimateMultiplier, true, false);
			
			Cam.StartShake(2.0f);

			SoundPlayer.PlaySound(SoundIdentifier.BITE_HIT);
			
            EnemyView.LookAt(transform.position);
			
			FXPool.PlayHeavyHit(EnemyView);

			StartCoroutine(BiteFinishDelay());
		}
		
		protected override float TargetDistanceDecimal
		{
			get { return 1.0f; } // move fully to the target distance
		}
		
		protected override float MovingTime
		{
			get { return 0.6f; }
		}
		
		protected override float WaitingTime
		{
			get { return 0.25f; }
		}
		
		protected override float DashDustTime
		{
			get { return 0.6f; }
		}
		
		protected override float AttackRange 
		{ 
			get { return 10.0f; }
		}
		
		protected override void EndMoveAndAttack ()
		{
			base.EndMoveAndAttack();
			
			Animator.CrossFade("Bite", 0.1f);
			KittenView.SetExpression(ExpressionType.CHEEKY);
		}

		private void CreateBite()
		{
			BiteEffect = CreateEffect("Bite");

			// Set the position of the bite - place it a little infront of the kitten
			
			BiteEffect.transform.rotation = transform.rotation;
			BiteEffect.transform.position = transform.position + KittenView.FacingDirection * 5f + Vector3.up * 5f;
			
			BiteMesh = GetMeshRenderer(BiteMeshStr, BiteEffect.transform);

			// Read before the alpha is zeroed, so every later fade keeps the mesh's original tint
			// RGB.
			BiteColour = BiteMesh.material.GetColor("_TintColor");

			UpdateBiteAlpha (0f);
			
			StartCoroutine(FadeInBite());
		}
		
		private IEnumerator BiteFinishDelay()
		{
			// Return to idle!
			
			yield return new WaitForSeconds(0.45f);
			
			KittenView.SetExpression(ExpressionType.NORMAL);
			
			StartCoroutine(FadeOutBite());
			StartCoroutine(ReturnToIdle(0.47f));
		}
		
		private IEnumerator FadeInBite()
		{
			float alpha = 0f;
			
			while (alpha < 1.0f)
			{
				// At 10 per second the bite reaches full alpha in about 0.1 seconds, while the
				// fade-out at 3 per second takes about 0.33.
				alpha = Mathf.MoveTowards(alpha, 1f, Time.deltaTime * 10.0f);
				
				UpdateBiteAlpha(alpha);
				
				yield return null;
			}
		}
		
		private IEnumerator FadeOutBite()
		{
			float alpha = 1f;
			
			while (alpha > 0)
			{
				alpha = Mathf.MoveTowards(alpha, 0.0f, Time.deltaTime * 3.0f);
				
				UpdateBiteAlpha(alpha);
				
				yield return null;
			}
			
			Destroy(BiteEffect.gameObject);
		}

		private void UpdateBiteAlpha(float alpha)
		{
			// Alpha is halved, so a fully faded-in bite shows at 0.5 opacity whatever the material
			// started with.
			BiteMesh.material.SetColor("_TintColor", new Color(BiteColour.r, BiteColour.g, BiteColour.b, alpha * 0.5f));		
		}
	}
}
