/*
 * Shows one enemy kitten's HUD: on redraw it drops in from a fixed height with a bounce, fills its
 * HP bar and loads the kitten's icon. It also dispatches signals for its removal and targeting,
 * and hides itself one second after a death.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class EnemyKittenHudView : KittenHudView
    {
        [SerializeField] private BFSprite KittenIcon;

        [Inject] public BattleHudSignals.EnemyKittenHudRemoved SignalHudRemoved { get; set; }
        [Inject] public BattleHudSignals.HudTriggersTarget SignalHudTriggerTarget { get; set; }

        public void Initialize()
        {
        }

        /// <summary>
        /// Kitten must be set before this call, because its icon name is read here.
        /// </summary>
        public override void Redraw()
        {
            Transform tForLocalHudView = base.gameObject.transform;
            // The HUD snaps to the start height, then bounces down to y = 0 over 0.5 s.
            tForLocalHudView.localPosition = new Vector3(tForLocalHudView.localPosition.x, Constants.KittenHud.EnemyStartYPos, 0);
            HitPointsPB.NonAnimatedCurrentProgress = 1;

            LeanTween.moveLocalY(base.gameObject, 0, .5f).setEase(LeanTweenType.easeOutBounce);
            KittenIcon.ReloadWithName(Kitten.Kitten.IconName);
        }

        public void TearDown()
        {
            // Dispatching the slot lets HUDs in higher slots shift.
            SignalHudRemoved.Dispatch(Slot);
        }

        public void MoveToLeft()
        {
        }

        public void OnTriggerTarget()
        {
            SignalHudTriggerTarget.Dispatch(this);
        }

        public void ScheduleHide()
        {
            // Invoke finds the method by name, so renaming Hide stops the delayed hide.
            Invoke("Hide", 1f);
        }

        private void Hide()
        {
            Visible = false;
        }

    }
}
