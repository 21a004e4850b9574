/*
 * Connects one battle kitten's view to the battle's shared signals. On registration it gives the
 * view its two view signals, subscribes its handlers and then initializes the view. On removal it
 * tears the view down and unsubscribes the same handlers. Each kitten handler compares the
 * signalled kitten with the view's own kitten and acts only on a match, so one signal can serve
 * every mediator. When the view reports it is idle again, the kitten's turn is finished and
 * control goes back to the battle.
 */
using Evvoto;
using Evvoto.KittensTwo;
using Evvoto.Framework;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class BattleKittenMediator : EventMediator
	{
		[Inject]
		public BattleKittenView View { get; set; }

		[Inject]
		public BattleViewSignals.BattleKittenViewReturnedToIdle SignalKittenViewReturnedToIdle { get; set; }
		[Inject]
		public BattleViewSignals.BattleKittenViewDied SignalBattleKittenViewDied { get; set; }

		[Inject]
		public BattleSignals.BattleWaveFinished SignalBattleWaveFinished { get; set; }
		[Inject]
		public BattleSignals.BattleWon SignalBattleWon { get; set; }
		[Inject]
		public BattleSignals.KittenReceivedAttack SignalKittenReceivedAttack { get; set; }
		[Inject]
		public BattleSignals.KittenHealed SignalKittenHealed { get; set; }
		[Inject]
		public BattleSignals.KittenDamaged SignalKittenDamaged { get; set; }
		[Inject]
		public BattleSignals.KittenPerformedBasicAttack SignalBasicAttack { get; set; }
		[Inject]
		public BattleSignals.KittenPerformedSpecialAttack SignalSpecialAttack { get; set; }
		[Inject]
		public BattleSignals.KittenPerformedUltimateAttack SignalUltimateAttack { get; set; }
		[Inject]
		public BattleSignals.KittenDied SignalKittenDied { get; set; }
		[Inject]
		public BattleSignals.KittenComeback SignalKittenComeback { get; set; }

		/// <summary>
		/// Returns null after the assertion when there is no view, so the alive checks in the wave
		/// and victory handlers then do nothing.
		/// </summary>
		private IBattleKitten Kitten
		{
			get
			{
				BFDebug.AssertNotNull(View);
				return View != null ? View.Kitten : null;
			}
		}

		public override void OnRegister()
		{
			base.OnRegister();

			// The view receives these signals before Initialize runs, so it already holds them
			// when it starts and can dispatch idle and death events itself.
			View.SignalKittenViewReturnedToIdle = SignalKittenViewReturnedToIdle;
			View.SignalBattleKittenViewDied = SignalBattleKittenViewDied;

			// This listener lets the mediator learn when an animation sequence ends and the
			// kitten's turn can close.
			SignalKittenViewReturnedToIdle.AddListener(OnKittenViewReturnedToIdle);

			SignalBasicAttack.AddListener(OnBasicAttack);
			SignalSpecialAttack.AddListener(OnSpecialAttack);
			SignalUltimateAttack.AddListener(OnUltimateAttack);
			SignalKittenComeback.AddListener(OnKittenComeback);
			SignalKittenDied.AddListener(OnKittenDied);

			SignalKittenReceivedAttack.AddListener(OnKittenReceivedAttack);
			SignalKittenHealed.AddListener(OnKittenHealed);
			SignalKittenDamaged.AddListener(OnKittenDamaged);

			SignalBattleWaveFinished.AddListener(OnWaveFinished);
			SignalBattleWon.AddListener(OnBattleWon);

			View.Initialize();
		}

		public override void OnRemove()
		{
			base.OnRemove();

			// The view is torn down first, and then every listener added in OnRegister is removed,
			// so no handler can reach a removed view.
			View.TearDown();

			SignalKittenViewReturnedToIdle.RemoveListener(OnKittenViewReturnedToIdle);

			SignalBasicAttack.RemoveListener(OnBasicAttack);
			SignalSpecialAttack.RemoveListener(OnSpecialAttack);
			SignalUltimateAttack.RemoveListener(OnUltimateAttack);
			SignalKittenComeback.RemoveListener(OnKittenComeback);
			SignalKittenDied.RemoveListener(OnKittenDied);

			SignalKittenReceivedAttack.RemoveListener(OnKittenReceivedAttack);
			SignalKittenHealed.RemoveListener(OnKittenHealed);
			SignalKittenDamaged.RemoveListener(OnKittenDamaged);

			SignalBattleWaveFinished.RemoveListener(OnWaveFinished);
			SignalBattleWon.RemoveListener(OnBattleWon);
		}

		/// <summary>
		/// Only a living kitten runs forward to the next wave. A dead kitten's view stays where it
		/// is.
		/// </summary>
		public void OnWaveFinished()
		{
			if (Kitten != null && Kitten.IsAlive) 
			{
				View.RunMoveForward();
			}
		}

		public void OnBattleWon()
		{
			if (Kitten != null && Kitten.IsAlive) 
			{
				View.BattleWon();
			}
		}

		public void OnKittenComeback(IBattleKitten kitten)
		{
			if (kitten == Kitten) 
			{
				View.KittenComeback();
			}
		}

		public void OnBasicAttack(IBattleKitten kitten)
		{
			if (kitten == Kitten) 
			{
				View.RunBasicAttack();
			}
		}

		public void OnSpecialAttack(IBattleKitten kitten)
		{
			if (kitten == Kitten) 
			{
				View.RunSpecialAttack();
			}
		}

		public void OnUltimateAttack(IBattleKitten kitten)
		{
			if (kitten == Kitten) 
			{
				View.RunUltimateAttack();
			}
		}

		public void OnKittenDied(IBattleKitten kitten)
		{
			if (kitten == Kitten) 
			{
				View.Die();
			}
		}

		/// <summary>
		/// An attack with damage 0 plays no hit animation, even when it targets this kitten.
		/// </summary>
		private void OnKittenReceivedAttack(IBattleKitten kitten, IBattleKitten attacker, uint damage, bool isFinal)
		{
			if (damage > 0 && kitten == Kitten) 
			{
				View.PlayHitAnimation();
			}
		}

		/// <summary>
		/// A damage number is shown only when the value is above zero, so a zero hit shows no "0"
		/// label.
		/// </summary>
		private void OnKittenDamaged(IBattleKitten kitten, uint damage)
		{
			if (damage > 0 && kitten == Kitten)
			{
				View.ShowDamageNumber(damage);
			}
		}

		private void OnKittenHealed(IBattleKitten kitten, uint heal)
		{
			if (heal > 0 && kitten == Kitten)
			{
				View.ShowHealNumber(heal);
			}
		}

		/// <summary>
		/// Every kitten view shares this signal, so the view is compared by reference. Only the
		/// view this mediator owns finishes its own kitten's turn.
		/// </summary>
		private void OnKittenViewReturnedToIdle(BattleKittenView kittenView)
		{
			if (View == kittenView ) 
			{
				Kitten.FinishTurn();
			}
		}
	}
}
