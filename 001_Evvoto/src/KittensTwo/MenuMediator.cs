/*
 * Connects the menu view to game signals. On registration it subscribes to the quest collection,
 * armor, kitten and tutorial signals and then initializes the view; on removal it unsubscribes the
 * same four handlers. The three model-change handlers only recheck the notification badges.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo {
	public class MenuMediator : EventMediator {
		public MenuMediator() : base() {

		}

		[Inject]
		public MenuView View { get; set; }

		[Inject]
		public QuestsViewSignals.CollectQuestFinished CollectQuestFinishedSignal { get; set; }

		[Inject]
		public ModelSignals.InventoryArmorUpdated SignalArmorUpdated { get; set; }

		[Inject]
		public TutorialSignals.ForceOpenMenu ForceOpenMenuSignal { get; set; }

		[Inject]
		public ModelSignals.KittenUpdated SignalKittenUpdated { get; set; }

		public override void OnRegister() {
			base.OnRegister();
			CollectQuestFinishedSignal.AddListener(OnCollectQuestFinished);
			SignalArmorUpdated.AddListener(OnArmorUpdated);
			SignalKittenUpdated.AddListener(OnKittenUpdated);
			ForceOpenMenuSignal.AddListener(OnForceOpenMenu);
			View.Initialize();
		}

		public override void OnRemove() {
			CollectQuestFinishedSignal.RemoveListener(OnCollectQuestFinished);
			SignalArmorUpdated.RemoveListener(OnArmorUpdated);
			SignalKittenUpdated.RemoveListener(OnKittenUpdated);
			ForceOpenMenuSignal.RemoveListener(OnForceOpenMenu);
			base.OnRemove();
		}

		private void OnCollectQuestFinished() {
			View.CheckNotifications();
		}

		private void OnArmorUpdated() {
			View.CheckNotifications();
		}

		private void OnKittenUpdated(IKitten k) {
			Framework.BFDebug.NotUsed(k);

			View.CheckNotifications();
		}

		private void OnForceOpenMenu() {
			// The open is delayed by a quarter second through MonoBehaviour.Invoke, which finds
			// DoForceOpenMenu by its name string, so renaming that method breaks the call without
			// a compile error.
			Invoke("DoForceOpenMenu", 0.25f);
		}

		private void DoForceOpenMenu() {
			// Toggles only when the menu is closed, since ToggleOnOff would otherwise close a menu
			// that is already open.
			if(!View.IsOpen) {
				View.ToggleOnOff();
			}
		}
	}
}
