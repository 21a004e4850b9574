/*
 * Level-up celebration screen. Initialize fades in and spins the background, shows the new level,
 * plays the level-up sound, and blocks dismissal for one second. Close is ignored until that delay
 * has passed. After that, it dispatches CheckHeroLeveledUpFinished before closing.
 */
using Evvoto.Framework;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
    public class HeroUpView : ScreenView
    {
        [Inject] public IHero Hero { get; set; }

        [Inject] public RegionSignals.CheckHeroLeveledUpFinished CheckHeroLeveledUpFinishedSignal { get; set; }

        [SerializeField]
        public RectTransform ImgBg;

        [SerializeField]
        Text LevelLabel;

        bool CanDismiss { get; set; }

        public void Initialize()
        {

            Color colorTo = new Color(1, 1, 1, 0);
            ImgBg.GetComponent<UnityEngine.UI.Image>().color = colorTo;
            LeanTween.color(ImgBg, Color.white, 0.8f);
            LeanTween.rotate(ImgBg, 36000, 200);


            LevelLabel.text = Language.Get("Level")+" " + Hero.Level;

            // EnableDismiss runs one second later. Setting CanDismiss to false below still takes
            // effect first, because Invoke never fires within the same call.
            Invoke("EnableDismiss", 1);

            SoundPlayer.PlaySound(SoundIdentifier.SFX_LEVEL_UP_PLAYER);

            CanDismiss = false;
        }

        private void EnableDismiss()
        {
            CanDismiss = true;
        }

        public override void Close()
        {
            if (CanDismiss)
            {
                CheckHeroLeveledUpFinishedSignal.Dispatch();
                base.Close();
            }
        }
   
    }
}
