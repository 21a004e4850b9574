/*
 * Provides the shared base for a kitten's battle animations. It lives on the same object as the
 * kitten's view and exposes the kitten, the enemy, the camera and the effects pool to subclasses.
 * It also offers helpers for effects, hopping home and per-target actions. Run is the entry point
 * that subclasses extend, and the target-loop helpers call the virtual DoActionOnKitten and
 * DoActionOnAdjacentKitten hooks so that each subclass applies its own effect per kitten. Animator
 * and BattleView must be assigned before Run, because Run reads Cam through BattleView.
 */
using Evvoto.Framework;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Evvoto.KittensTwo
{
	public class KittenAnimationLogic : InjectedView
	{
		public KittenAnimationLogic()
		{
			
		}

		/// <summary>
		/// This property is filled by injection instead of being set by the code here.
		/// </summary>
		[Inject]
		public ParticleSystemsPool FXPool { get; set; }
		public Animator Animator { get; set; }
		public BattleKittenView KittenView { get; set;}
		public BattleView BattleView { get; set; }
		/// <summary>
		/// Subclasses set this when they pick a target. EnemyKitten reads through it, so it must be
		/// set before EnemyKitten is used.
		/// </summary>
		protected BattleKittenView EnemyView { get; set; }
		protected IBattleKitten Kitten
		{
			// The kitten and the enemy are read from their views on each access rather than
			// stored.
			get { return KittenView.Kitten; }
		}
		protected IBattleKitten EnemyKitten
		{
			get { return EnemyView.Kitten; }
		}
		protected IBattleCam Cam
		{
			get { return BattleView.Cam; }
		}
		
		protected override void Awake()
		{
			base.Awake();
			// The view comes from the same GameObject; a missing view fails the assert here rather
			// than later.
			KittenView = GetComponent<BattleKittenView>();
			BFDebug.AssertNotNull(KittenView);
		}
		
		protected BattleKittenView ViewOfKitten(IBattleKitten k)
		{
			return KittenView.ViewOfKitten(k);
		}
		
		protected IEnumerator ReturnToIdle(float seconds)
		{
			BFDebug.Assert(seconds >= 0.0f);
			
			// The Leap animation plays while the hop carries the kitten back to its original
			// position over the given time, for example 0.47 s.
			Animator.CrossFade("Leap", 0.10f, -1, 0.00f);
			KittenView.SetExpression(ExpressionType.NORMAL);
			KittenView.Hop(KittenView.OriginalPos, 3.8f, seconds);

			yield return new WaitForSeconds(seconds);
			// The landing effect and the idle state wait until the hop's full duration has passed.
			FXPool.PlayGroundImpact(transform.position);
			RunAnimation("Idle", 0.15f);
			KittenView.ReturnToIdle();
		}
		
		protected GameObject CreateEffect(string effectStr)
		{
			string path = Path.ForEffectPrefab(effectStr);
			return GameObjectsFactory.InstantiatePrefab(path, null);
		}

		protected ParticleSystem CreateParticle(string particleStr)
		{
			return FXPool.CreateParticle(particleStr);
		}
		
		protected ParticleControl CreateControlledParticle(string particleStr)
		{
			return FXPool.CreateControlledParticle(particleStr);
		}
		
		protected Texture GetEffectTexture(string effectStr)
		{
			string path = Path.ForEffectTexture(effectStr);
			return Resources.Load(path, typeof(Texture)) as Texture;
		}

		protected Renderer GetMeshRenderer(string meshName, Transform parent)
		{
			return KittenView.GetMeshRenderer(meshName, parent);
		}

		protected Transform GetBoneTransform(string boneName, Transform parent)
		{
			return KittenView.GetBoneTransform(boneName, parent);
		}

		protected ParticleSystem GetParticleSystem(string particleName, Transform parent)
		{
			return KittenView.GetParticleSystem(particleName, parent);
		}

		/// <summary>
		/// Visits the kittens with timeBetweenCalls between calls and marks only the last one as
		/// isLastKitten, so the finishing work runs once. Each kitten is asserted to be alive. The
		/// count is read once at the start.
		/// </summary>
		protected IEnumerator CallDoActionOnKittens(List<IBattleKitten> kittens, float timeBetweenCalls)
		{
			int numberOfKittens = kittens.Count;
			for(int i = 0; i < numberOfKittens; ++i)
			{
 				IBattleKitten kitten = kittens[i];
				BFDebug.Assert(kitten.IsAlive);
				bool isLastKitten = (i == (numberOfKittens - 1));
				DoActionOnKitten(kitten, isLastKitten);
				
				// This also waits after the last kitten; finishing is triggered by the
				// isLastKitten call, not by the end of the loop.
				yield return new WaitForSeconds(timeBetweenCalls);
			}

			// An empty list still sends a null kitten marked last, so the action can finish its
			// turn.
			if(numberOfKittens == 0)
			{
				DoActionOnKitten(null, true);
			}
		}

		protected void CallDoActionOnAdjacentKittens(IBattleKitten kitten)
		{
			BFDebug.AssertNotNull(kitten);
			// The left neighbour is passed with true and the right with false; missing neighbours
			// are skipped.
			IBattleKitten teamMemberOnTheLeft = kitten.TeamMemberOnTheLeft;
			
			if(teamMemberOnTheLeft != null)
			{
				DoActionOnAdjacentKitten(teamMemberOnTheLeft, true);
			}
			
			IBattleKitten teamMemberOnTheRight = kitten.TeamMemberOnTheRight;
			
			if(teamMemberOnTheRight != null)
			{
				DoActionOnAdjacentKitten(teamMemberOnTheRight, false);
			}
		}

		protected virtual void DoActionOnKitten(IBattleKitten kitten, bool isLastKitten)
		{
		}
		
		protected virtual void DoActionOnAdjacentKitten(IBattleKitten kitten, bool isKittenOnTheLeft)
		{
		}

		protected void RunAnimation(string stateName, float transitionDuration)
		{
			KittenView.RunAnimation(stateName, transitionDuration);
		}
		
		public virtual void Run()
		{
			BFDebug.AssertNotNull(SoundPlayer);
			BFDebug.AssertNotNull(GameObjectsFactory);
			BFDebug.AssertNotNull(Cam);
			// The kitten's own hit animation type is reset at the start of each action.
			KittenView.HitAnimationType = HitAnimationType.Default;
		}
		
		/// <summary>
		/// Resume repeats only the checks and does not reset the hit animation type.
		/// </summary>
		public virtual void Resume()
		{
			BFDebug.AssertNotNull(SoundPlayer);
			BFDebug.AssertNotNull(GameObjectsFactory);
			BFDebug.AssertNotNull(Cam);
		}
	}
}
