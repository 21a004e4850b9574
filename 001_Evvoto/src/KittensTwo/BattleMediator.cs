/*
 * Connects the battle model to BattleView. On register it subscribes to five signals and starts a
 * once-per-second countdown; OnRemove tears down the view, cancels the countdown and unsubscribes
 * the same handlers. Battle start initializes the view with both teams, the end of the view's
 * intro advances the turn, wave and chest signals move the view on, and a ready kitten triggers
 * its attack.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo {

	public class BattleMediator : Mediator {
		[Inject]
		public BattleView View { get; set; }

		[Inject]
		public IBattle Battle { get; set; }

		[Inject]
		public BattleSignals.BattleStarted SignalBattleStarted { get; set; }

		[Inject]
        public BattleSignals.BattleOpenChestSucceeded SignalBattleOpenChestSucceeded { get; set; }

		[Inject]
		public BattleSignals.BattleWaveFinished SignalBattleWaveFinished { get; set; }

		[Inject]
		public BattleSignals.BattleHasKittenReadyToAttack SignalKittenReadyToAttack { get; set; }

		[Inject]
		public BattleViewSignals.BattleFinishedIntro SignalBattleViewFinishedIntro { get; set; }

		
		public BattleMediator() {
		}

		
		public override void OnEnabled() {
			base.OnEnabled();
		}


		public override void OnRegister() {
			base.OnRegister();
			
			SignalBattleViewFinishedIntro.AddListener(OnBattleViewFinishedIntro);
			SignalBattleOpenChestSucceeded.AddListener(OnChestSucceeded);
			SignalBattleWaveFinished.AddListener(OnWaveFinished);
			SignalKittenReadyToAttack.AddListener(OnKittenReadyToAttack);
			SignalBattleStarted.AddListener(OnBattleStarted);

			// Runs once immediately so the label is filled before the first repeat a second later;
			// InvokeRepeating finds the method by its name string.
			UpdateClock();
			InvokeRepeating("UpdateClock", 1f, 1f);
        }


		public override void OnRemove() {
			View.TearDown();

			CancelInvoke();

			SignalBattleViewFinishedIntro.RemoveListener(OnBattleViewFinishedIntro);
			SignalBattleOpenChestSucceeded.RemoveListener(OnChestSucceeded);
			SignalBattleWaveFinished.RemoveListener(OnWaveFinished);
			SignalKittenReadyToAttack.RemoveListener(OnKittenReadyToAttack);
			SignalBattleStarted.RemoveListener(OnBattleStarted);
		}


	    void OnChestSucceeded(TreatChestDef chest, List<ILoot> loots) {
            View.MoveToChest(chest, loots);
	    }


		void OnBattleStarted() {
			View.Initialize(Battle.PlayerTeam, Battle.EnemyTeam);
		}


	    void OnBattleViewFinishedIntro() {
            Battle.MoveToNextTurn();

        }


		void OnKittenReadyToAttack() {
			StartCoroutine(ShowAttackAnimation());
		}


		void OnWaveFinished() {
			View.MoveToNextWave(Battle.EnemyTeam);
		}


		/// <summary>
		/// Calls MakeKittenReadyAttack at once, then yields a single frame.
		/// </summary>
		IEnumerator ShowAttackAnimation() {
			Battle.MakeKittenReadyAttack();
			yield return 0;
		}


		void UpdateClock() {
			// Takes one second off, clamping below zero to zero; 0.5 seconds left becomes zero,
			// not -0.5.
			if (Battle.RemainingTime.TotalSeconds > 0) {
				Battle.RemainingTime = Battle.RemainingTime.Add(TimeSpan.FromSeconds(-1));
				if (Battle.RemainingTime.TotalSeconds < 0)
				{
					Battle.RemainingTime = TimeSpan.Zero;
				}
			}

			var t = Battle.RemainingTime;

			// Uses the Minutes and Seconds components, so 75 seconds shows "01:15" and whole hours
			// are not shown.
			View.SetTimerLabelText(string.Format("{0:00}:{1:00}", t.Minutes, t.Seconds));
		}
	}
}
