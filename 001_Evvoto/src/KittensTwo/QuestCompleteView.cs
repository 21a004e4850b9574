/*
 * Shows a finished quest's reward as one icon and quantity, and plays the unlock sound when
 * opening.
 */
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class QuestCompleteView : ScreenView
    {
        #region Shortcuts

        [SerializeField]
        private BFSprite LootSprite;
        [SerializeField]
        private BFLabel QttyLabel;
        #endregion

        public QuestCompleteView()
        {
        }

        /// <summary>
        /// Only one reward type is shown, chosen in the order coins, catnip, energy. A reward of 0
        /// coins and 20 catnip shows the catnip icon and 20. When coins and catnip are both zero,
        /// energy is shown even if it is zero too.
        /// </summary>
        public void UpdateWith(QuestDef quest)
        {
            if(quest.RewardDef.Coins > 0)
            {
                LootSprite.ReloadWithName("bk_icon_coins");
                QttyLabel.Text = quest.RewardDef.Coins.ToString();
            }
            else if(quest.RewardDef.Catnip > 0)
            {
                LootSprite.ReloadWithName("bk_icon_catnip");
                QttyLabel.Text = quest.RewardDef.Catnip.ToString();
            }
            else 
            {
                LootSprite.ReloadWithName("bk_icon_energy");
                QttyLabel.Text = quest.RewardDef.Energy.ToString();
            }
        }

        public override void PlayOpeningSound()
        {
            SoundPlayer.PlaySound(SoundIdentifier.SFX_UNLOCK_UPGRADE_KITTEN);
        }
    }
}
