using System.Collections.Generic;
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// The battle's particle effects. The common hits and impacts are made once each and replayed
	/// where they are needed; any other effect is made on demand from its particle prefab.
	/// </summary>
	public class ParticleSystemsPool : MonoBehaviour
	{
		/// <summary>
		/// One charge loop for each player kitten, indexed by the kitten's order in its team.
		/// </summary>
		public GameObject[] UltimateChargeLoopSystems;

		private Dictionary<string, ParticleControl> Pool = new Dictionary<string, ParticleControl>();
		private KittenDashDust DashDust;

		public ParticleSystem CreateParticle(string particleStr)
		{
			return CreateParticleObject(particleStr).GetComponent<ParticleSystem>();
		}

		public ParticleControl CreateControlledParticle(string particleStr)
		{
			return CreateParticleObject(particleStr).GetComponent<ParticleControl>();
		}

		/// <summary>
		/// The dust is shared: each call hands the same emitter to the kitten that dashes.
		/// </summary>
		public KittenDashDust GetDashDust()
		{
			if (DashDust == null)
			{
				DashDust = CreateParticleObject(Constants.Prefabs.Particles.DashDust).GetComponent<KittenDashDust>();
			}
			return DashDust;
		}

		public void PlayBasicHit(BattleKittenView kittenView)
		{
			PlayAt(Constants.Prefabs.Particles.BasicHit, kittenView.Position);
		}

		public void PlayHeavyHit(BattleKittenView kittenView)
		{
			PlayAt(Constants.Prefabs.Particles.HeavyHit, kittenView.Position);
		}

		public void PlayGroundImpact(Vector3 position)
		{
			PlayAt(Constants.Prefabs.Particles.GroundImpact, position);
		}

		public void PlayGroundImpactBig(Vector3 position)
		{
			PlayAt(Constants.Prefabs.Particles.GroundImpactBig, position);
		}

		public void PlayPuffOfSmoke(Vector3 position)
		{
			PlayAt(Constants.Prefabs.Particles.PuffOfSmoke, position);
		}

		public void PlayUltimateCharge(Vector3 position)
		{
			PlayAt(Constants.Prefabs.Particles.Ultimate_Charge, position);
		}

		private void PlayAt(string particleStr, Vector3 position)
		{
			ParticleControl particle = Pooled(particleStr);
			particle.SetPosition(position);
			particle.Play();
		}

		/// <summary>
		/// An effect whose prefab destroys itself after playing is made again on its next use.
		/// </summary>
		private ParticleControl Pooled(string particleStr)
		{
			ParticleControl particle;
			if (!Pool.TryGetValue(particleStr, out particle) || particle == null)
			{
				particle = CreateControlledParticle(particleStr);
				Pool[particleStr] = particle;
			}
			return particle;
		}

		private GameObject CreateParticleObject(string particleStr)
		{
			GameObject prefab = Resources.Load(Path.ForParticlePrefab(particleStr)) as GameObject;
			BFDebug.AssertNotNull(prefab);
			GameObject particleGO = Instantiate(prefab) as GameObject;
			// Kept under the pool, and so under its context, which the dash dust (a view) needs.
			particleGO.transform.SetParent(transform);
			return particleGO;
		}
	}
}
