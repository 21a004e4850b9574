/*
 * Table row for one kitten on the mission setup screen. It shows the kitten without its level, its
 * two trait names in their colours, and an overlay while the kitten is assigned to the mission.
 * Tapping the row dispatches the assign signal, which MissionConfigView.OnAssign handles by adding
 * the kitten to the team or removing it.
 */
using Evvoto.Framework;
using Tacticsoft;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
	public class MissionConfigCell : TableViewCell
	{
        [SerializeField]
        private SmallKittenHudView KittenView;
        [SerializeField]
        private Text Trait1;
        [SerializeField]
        private Text Trait2;
        [SerializeField]
        private Image Overlay;

        [Inject]
        public MissionsViewSignals.AssignKitten AssignKittenSignal { get; set; }

        private IKitten Kitten { get; set; }

        public void Initialize()
        {
        }

        public void UpdateWith(IKitten kitten, IMission mission)
        {
            this.Kitten = kitten;

            KittenView.ShowLevel = false;
            KittenView.UpdateWithKittenInfo(this.Kitten);

            Trait1.text = this.Kitten.Definition.Trait1Def.Name;
            Trait1.color = this.Kitten.Definition.Trait1Def.Color;

            Trait2.text = this.Kitten.Definition.Trait2Def.Name;
            Trait2.color = this.Kitten.Definition.Trait2Def.Color;

            // The selected state is read back from the mission each time the row is filled, so
            // recycled rows never keep a stale overlay.
            SetSelected(mission.ContainsKitten(kitten));
        }

        public void OnInteract()
        {
            AssignKittenSignal.Dispatch(Kitten);
        }

        public void SetSelected(bool selected)
        {
            Color targetColor = Overlay.color;
            // Only the alpha changes, so the overlay keeps its colour: 0.7 when selected, fully
            // transparent otherwise.
            targetColor.a = selected ? 0.7f : 0f;
            Overlay.color = targetColor;
        }
    }
}
