/*
 * Ties one enemy HUD view to battle signals. Each signal reaches every enemy HUD, so the handlers
 * act only when the kitten sent matches the one this view shows. Listeners added in OnRegister are
 * removed in OnRemove, which also lets the view announce its slot as freed.
 */
using Evvoto.Framework;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class EnemyKittenHudMediator : EventMediator
    {
        [Inject] public EnemyKittenHudView View { get; set; }
        [Inject] public BattleHudSignals.HudTriggersTarget SignalKittenHudViewTriggerTarget { get; set; }
        [Inject] public BattleHudSignals.EnemyKittenHudRemoved SignalKittenHudRemoved { get; set; }
        [Inject] public BattleSignals.KittenDied SignalKittenDied { get; set; }
        [Inject] public BattleSignals.KittenHitPointsUpdated SignalHitPointsUpdated { get; set; }

        private IBattleKitten Kitten { get { return View.Kitten; } }

        public override void OnRegister()
        {
            base.OnRegister();
            SignalKittenHudViewTriggerTarget.AddListener(OnTriggerTarget);
            SignalHitPointsUpdated.AddListener(OnHitPointsUpdated);
            SignalKittenDied.AddListener(OnKittenDied);
            SignalKittenHudRemoved.AddListener(OnHudViewRemoved);
            View.Initialize();
        }

        public override void OnRemove()
        {
            SignalKittenHudViewTriggerTarget.RemoveListener(OnTriggerTarget);
            SignalHitPointsUpdated.RemoveListener(OnHitPointsUpdated);
            SignalKittenDied.RemoveListener(OnKittenDied);
            SignalKittenHudRemoved.RemoveListener(OnHudViewRemoved);
            View.TearDown();
            base.OnRemove();
        }

        /// <summary>
        /// Hit points and deaths are filtered by kitten identity, so only the matching HUD updates
        /// or hides.
        /// </summary>
        public void OnHitPointsUpdated(IBattleKitten kitten)
        {
            if (kitten == Kitten)
            {
                View.UpdateHitPoints();
            }
        }

        public void OnKittenDied(IBattleKitten kitten)
        {
            if (kitten == Kitten)
            {
                View.ScheduleHide();
            }
        }

        /// <summary>
        /// When the HUD in a slot is removed, every HUD in a higher slot reacts: removing slot 1
        /// moves the slot 2 and slot 3 HUDs.
        /// </summary>
        private void OnHudViewRemoved(int slot)
        {
            if (View.Slot > slot)
            {
                View.MoveToLeft();
            }
        }

        private void OnTriggerTarget(EnemyKittenHudView v)
        {
            BFDebug.NotUsed(v);
        }
    }
}
