/*
 * Plays a toilet-roll ultimate against one random enemy. If a roll against the enemy's ultimate
 * chance succeeds, the enemy is briefly swapped for a mummy model and stunned. Run aims the caster
 * and builds two stretched loo-roll effects between the two kittens. Cast_Ultimate then starts
 * timed coroutines that scroll each roll's texture, play the falling paper particles and decide
 * the mummify outcome. Cast_Ultimate reads the lists Run builds, so Run has to come first. When
 * the second roll finishes, the rolls and particles are scheduled for destruction; the mummy
 * branch removes its own model separately.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Evvoto.Framework;

using Random = UnityEngine.Random;

namespace Evvoto.KittensTwo {
	public class MummifyAttackAL : KittenAnimationLogic {
		private const string CONST_LooRollMeshStr = "LooRoll";
		private const string CONST_LooRollBoneStr = "0";
		private const string CONST_AnimationLooRoll2 = "Loo Roll 2";
		/// <summary>
		/// Only the X scale follows the distance between the kittens, multiplied by this factor;
		/// the Y and Z scales stay fixed.
		/// </summary>
		private const float CONST_LooRollScaleXMultiplier = 0.85F;
		private const float CONST_LooRollScaleY = 21.5F;
		private const float CONST_LooRollScaleZ = 25.0F;

		private const string MummyMeshStr = "MummifiedCat";
		private const string MummyWobbleAnim = "Wobble";

		private GameObject Mummy {
			get;
			set;
		}
		private MeshDefinition MummyMesh {
			get;
			set;
		}

		private List<MeshDefinition> LooRollMeshDefinitions {
			get;
			set;
		}

		private List<GameObject> LooRolls {
			get;
			set;
		}

		private ParticleSystem ToiletPaper {
			get;
			set;
		}

		private int TurnsLeftToKillMummy {
			get;
			set;
		}

		public MummifyAttackAL() {}

		public override void Run() {
			base.Run();

			IBattleKitten enemy = this.Kitten.RandomEnemy;
			EnemyView = ViewOfKitten( enemy );

			// With no view for the enemy, the kitten goes straight back to idle and the loo-roll
			// lists are never built, yet Cast_Ultimate reads them.
			if ( EnemyView == null ) {
				KittenView.ReturnToIdle();
				return;
			}

 			KittenView.LookAt( EnemyView.OriginalPos );

			Animator.CrossFade( "Cast Ultimate", 0.15F, -1, 0.0F );

			CreateLooRoll();
			SetPositionOfLooRoll();
		}

		public void Cast_Ultimate() {
			StartCoroutine( LaunchLooRoll() );
		}

		private void CreateLooRoll() {
			LooRollMeshDefinitions = new List<MeshDefinition>();
			LooRolls = new List<GameObject>();
			Texture looRollTexture = GetEffectTexture( "Loo Roll" );

			// Each pass adds to both lists, so index 0 and index 1 of LooRolls match the same
			// indexes in LooRollMeshDefinitions, which LaunchLooRoll uses.
			for ( int i = 0; i < 2; ++i ) {
				GameObject current = CreateEffect( "Loo Roll" );
				current.transform.localEulerAngles = new Vector3( 0.0F, KittenView.FacingRotationY + 90.0F, 0.0F );
				current.name = "loo roll " + i.ToString();

				LooRolls.Add( current );

				Renderer mesh = GetMeshRenderer( CONST_LooRollMeshStr, current.transform );
				MeshDefinition LooRollMeshDefiniton = new MeshDefinition( mesh, looRollTexture, MeshMaterialType.ALPHA );
				LooRollMeshDefinitions.Add( LooRollMeshDefiniton );
			}

			// Only the second roll plays the alternate clip.
			LooRolls[1].GetComponent<Animator>().Play( CONST_AnimationLooRoll2 );

			// toilet paper
			ToiletPaper = CreateParticle( "Toilet Paper" );
			// Placed 5 units above the enemy's home position; it does not play until
			// ToiletPaperEffectDelay.
			ToiletPaper.transform.position = EnemyView.OriginalPos + Vector3.up*5.0F;
		}

		private void SetPositionOfLooRoll() {
			// Both anchors sit 3 units in front of their kitten. For example, anchors 20 units
			// apart give each roll an X scale of 20 × 0.85 = 17.
			Vector3 point1 = KittenView.OriginalPos + KittenView.FacingDirection * 3.0F;
			Vector3 point2 = EnemyView.OriginalPos + EnemyView.FacingDirection * 3.0F;

			float distance = Vector3.Distance( point1, point2 ) * CONST_LooRollScaleXMultiplier;

			foreach ( GameObject looRoll in LooRolls ) {
				looRoll.transform.localScale = new Vector3( distance, CONST_LooRollScaleY, CONST_LooRollScaleZ );
			
				Transform looRollBone = GetBoneTransform( CONST_LooRollBoneStr, looRoll.transform );
				// Each roll's bone gets a fixed 6-degree yaw and is then raised 2 × KittenScale
				// above the caster's anchor, so a scale of 1.5 lifts it 3 units.
				looRollBone.transform.Rotate( Vector3.up * 6.0F );
				
				looRollBone.transform.position = point1 + Vector3.up*2.0F*KittenView.KittenScale;
			}

			// An offset of 1.0 is also where UpdateLooRoll starts, so the texture shows the same
			// state before and at launch.
			foreach ( MeshDefinition looRollMesh in LooRollMeshDefinitions ) {
				DisplayLooRollTexture( looRollMesh, 1.0F );
			}
		}
		
		private IEnumerator LaunchLooRoll() {
			SoundPlayer.FadeInSound( SoundIdentifier.LOO_ROLL_LOOP, 4.0F );
			
			// Timeline from launch: roll 0 starts at 0 s, roll 1 at 0.3 s, the paper particles at
			// 0.5 s and the mummify check at 1.2 s.
			StartCoroutine( UpdateLooRoll( LooRollMeshDefinitions[0] ) );
			StartCoroutine( ToiletPaperEffectDelay() );
			StartCoroutine( MummifyTargetDelay() );

			yield return new WaitForSeconds( 0.3F );
			StartCoroutine( UpdateLooRoll( LooRollMeshDefinitions[1], true ) );
		}

		/// <summary>
		/// Scrolls the texture's V offset from 1 to 0 at 2.25 per second and stays in state 0 for a
		/// full second of counter time, then scrolls from 0 to -1. The 1 → 0 scroll takes about
		/// 0.44 s, so the roll rests at 0 for about 0.56 s before a 0.44 s exit.
		/// </summary>
		private IEnumerator UpdateLooRoll( MeshDefinition looRollMesh, bool is2ndLooRoll = false ) {
			bool looRollFinished = false;
			float counter = 0.0F;
			float textureOffset = 1.0F;
			int state = 0;
			float texSpeed = 2.25F;
			
			while ( !looRollFinished ) {
				counter += Time.deltaTime;

				if ( state == 0 ) {
					textureOffset = Mathf.MoveTowards( textureOffset, 0.0F, Time.deltaTime * texSpeed );

					if ( counter >= 1.0F ) {
						state = 1;
						counter = 0.0F;

						// Only the second roll fades the loop sound out, about 1.3 s after launch,
						// because it started 0.3 s late.
						if ( is2ndLooRoll ) {
							SoundPlayer.FadeOutSound( SoundIdentifier.LOO_ROLL_LOOP, 2.0F );
						}
					}

				} else if ( state == 1 ) {
					textureOffset = Mathf.MoveTowards( textureOffset, -1.0F, Time.deltaTime * texSpeed );

					// The exact comparison works because MoveTowards returns the target itself
					// once the remaining gap fits in one step.
					if ( textureOffset == -1.0F ) {
						looRollFinished = true;
					}
				}

				DisplayLooRollTexture( looRollMesh, textureOffset );
				yield return null;
			}

			// Only the second roll, finishing about 1.74 s after launch, stops the particles and
			// schedules cleanup; the first roll leaves them running.
			if ( is2ndLooRoll ) {
				ToiletPaper.Stop();
				KittenView.PlayIdleAnim();
				StartCoroutine( CleanObjectsDelay() );
			}
		}

		private IEnumerator ToiletPaperEffectDelay() {
			yield return new WaitForSeconds( 0.5F );
			ToiletPaper.Play();
		}

		private IEnumerator MummifyTargetDelay() {
			yield return new WaitForSeconds( 1.2F );

			int ultChanceOfEnemy = Kitten.UltimateChanceFor( EnemyKitten );
			// Random.Range with int bounds excludes 100 and yields 0–99. A chance of 30 succeeds
			// on 0–29, which is 30% of the time; a chance of 0 never succeeds and 100 or more
			// always does.
			bool isUltimateSuccessful = Random.Range( 0, 100 ) < ultChanceOfEnemy;

			// On success, idle comes after 1.2 s instead of 0.325 s. The mummy itself is destroyed
			// 1.175 s after CreateMummy: a 0.9 s pose plus 0.275 s.
			if ( isUltimateSuccessful ) {
				CreateMummy();
				StartCoroutine( ReturnToIdleDelay( 1.2F ) );
			} else {
				StartCoroutine( ReturnToIdleDelay( 0.325F ) );
			}
		}

		private void DisplayLooRollTexture( MeshDefinition looRollMesh, float textureOffset ) {
			looRollMesh.SetTextureOffset( new Vector2( 0.0F, textureOffset ) );
		}

		private IEnumerator ReturnToIdleDelay( float waitTime ) {
			yield return new WaitForSeconds( waitTime );
			KittenView.ReturnToIdle();
		}
		
		private IEnumerator CleanObjectsDelay() {
			yield return new WaitForSeconds( 1.75F );
			foreach ( GameObject looRoll in LooRolls ) {
				// Cleanup runs 1.75 s after the second roll ends, so the paper particles have that
				// long to settle after Stop.
				Destroy( looRoll.gameObject );
			}
			Destroy( ToiletPaper.gameObject );

			LooRolls = null;
			LooRollMeshDefinitions = null;
			ToiletPaper = null;
		}

		private void CreateMummy() {
			// The enemy is hidden while the mummy model takes its home position and rotation;
			// KillMummy shows the enemy again.
			EnemyView.Hide();
			Mummy = CreateEffect( "Mummy" );
			Mummy.transform.localEulerAngles = new Vector3( 0.0F, EnemyView.OriginalRot, 0.0F );
			EnemyView.SetRotationTarget( EnemyView.OriginalRot );
			Mummy.transform.position = EnemyView.OriginalPos;

			Renderer renderer = GetMeshRenderer( MummyMeshStr, Mummy.transform );
			// If Resources.Load finds nothing at this path, the cast gives a null texture.
			Texture mummyTexture = Resources.Load( global::Evvoto.Framework.Path.ForEffectTexture( "Mummified" ), typeof( Texture ) ) as Texture;
			MummyMesh = new MeshDefinition( renderer, mummyTexture, MeshMaterialType.TOON_OPAQUE );
			MummyMesh.SetBaseColours( Constants.ColourSettings.ToonDefault.MainColour, Constants.ColourSettings.ToonDefault.ShadowColour, Constants.ColourSettings.ToonDefault.HighlightColour );

			FlashFX flash = Mummy.AddComponent<FlashFX>();
			flash.FlashColour = MeshFXFlashColour.YELLOW;
			flash.Run( MummyMesh, 3 );
			FXPool.PlayPuffOfSmoke( EnemyView.OriginalPos + Vector3.up*3.0F );

			SoundPlayer.PlaySound( SoundIdentifier.TRANSFORM_1 );

			StartCoroutine( MummyPose() );
		}

		private IEnumerator MummyPose() {
			yield return new WaitForSeconds( 0.9F );

			KillMummy();
		}

		private void KillMummy() {
			ParticleControl stunPC = CreateControlledParticle( "Debuff Stun" );
			stunPC.SetPosition( EnemyView.OriginalPos );
			stunPC.Play();

			SoundPlayer.PlaySound( SoundIdentifier.DEBUFF_STUN );

			// The stun is added to the enemy 0.9 s after the mummy appears, at the same moment the
			// enemy reappears.
			EnemyKitten.AddEffect( new StunBE( EnemyKitten, 2 ) );

			EnemyView.Show();
			Mummy.GetComponent<Animator>().CrossFade( MummyWobbleAnim, 0.05F, -1, 0.0F );
			
			BlinkFX blink = Mummy.AddComponent<BlinkFX>();
			// The mummy blinks while it wobbles but lasts only 0.275 s more; destroying its
			// GameObject also removes the FlashFX and BlinkFX components added to it.
			blink.Run( MummyMesh, 1000 );

			StartCoroutine( RemoveMummyDelay() );
		}

		private IEnumerator RemoveMummyDelay() {
			yield return new WaitForSeconds( 0.275F );
			Destroy( Mummy );
		}
	}
}
