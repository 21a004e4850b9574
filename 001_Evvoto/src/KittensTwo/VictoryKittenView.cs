/*
 * Shows one kitten's portrait and XP gain on the victory screen, animating its bar from the
 * current progress to the progress after the gain, capped at full.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using Evvoto.Framework;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
    public class VictoryKittenView : InjectedView
    {
        #region Editable properties

        [SerializeField]
        private BFImageSpriteLoader IconSpriteLoader;

        [SerializeField]
        private Text ExperienceLabel;

        [SerializeField]
        private ProgressBar ExperiencePB;
        #endregion

        #region Properties

        public IKitten Kitten { get; private set; }

        #endregion
        public void UpdateWithKitten(IKitten kitten, uint kittensXPWon)
        {
            Kitten = kitten;

            IconSpriteLoader.AssetName = Kitten.Definition.IconName;
            IconSpriteLoader.ReloadAsset();

            float progressStart = (float)Kitten.XpForNextLevel / Kitten.XpNeededForNextLevel;
            float progressEnd = Mathf.Min(1, (float)(Kitten.XpForNextLevel + kittensXPWon) / Kitten.XpNeededForNextLevel);
            ExperiencePB.AnimateProgress(progressStart, progressEnd);
            // Reaching or passing the XP needed shows the level-up text and sound; for example 40
            // of 100 plus 80 won animates 0.4 to 1 and levels up, while 30 won animates 0.4 to 0.7
            // and shows "30 XP".
            if (Kitten.XpForNextLevel + kittensXPWon >= Kitten.XpNeededForNextLevel)
            {
                ExperienceLabel.text = Language.Get("LevelUp");
                SoundPlayer.PlaySound(SoundIdentifier.SFX_LEVEL_UP_KITTEN);
            }
            else
            {
                ExperienceLabel.text = kittensXPWon+ " XP";
            }
        }
    }
}
