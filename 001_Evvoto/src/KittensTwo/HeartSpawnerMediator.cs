/*
 * Connects kitten deaths to heart spawning. While registered, it listens for BattleKittenViewDied
 * and, for non-player kittens only, has the HeartSpawner spawn hearts at the kitten's original
 * position along its facing direction.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;
	using strange.extensions.mediation.impl;
	using UnityEngine;
	
	public class HeartSpawnerMediator : Mediator
	{
		[Inject] public HeartSpawner View { get; set; }
		[Inject] public BattleViewSignals.BattleKittenViewDied SignalKittenDied { get; set; }	

		public override void OnRegister()
		{
			base.OnRegister();

			SignalKittenDied.AddListener(OnBattleKittenDied);
		}

		private void OnBattleKittenDied(IBattleKittenView kittenView)
		{
			if (!kittenView.Kitten.IsPlayerKitten)
			{
				View.SpawnRandomNumberOfHearts(kittenView.OriginalPos, kittenView.FacingDirection);
			}
		}

		public override void OnRemove()
		{
			base.OnRemove();

			// Removing the listener stops the signal from calling this mediator after it is gone.
			SignalKittenDied.RemoveListener(OnBattleKittenDied);
		}
	}
}
