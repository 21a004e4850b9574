/*
 * Shows the result of crafting an armor. UpdateWith stores the crafted ArmorDef and the unlock
 * flag, and Initialize then fills the name label and icon, fades the background in from
 * transparent white, spins it, and plays the craft sound. When the unlock flag is set, a second
 * panel shows the same name and icon and slides into place, playing the unlock sound when the
 * slide ends.
 */
using Evvoto.Framework;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
    public class ArmorCraftedView : ScreenView
    {
        [SerializeField]
        public RectTransform ImgBg;

        [SerializeField]
        Text NameLabel;
    
        [SerializeField]
        BFSprite ArmorIcon;

        ArmorDef CraftedArmor { get; set; }
        bool ArmorUnlocked { get; set; }

        [SerializeField]
        public RectTransform UnlockImgBg;

        [SerializeField]
        Text UnlockNameLabel;

        [SerializeField]
        BFSprite UnlockArmorIcon;

        public void Initialize()
        {
            // Reads CraftedArmor, so UpdateWith must have stored an armor before this runs.
            NameLabel.text = CraftedArmor.Name+"!";
            ArmorIcon.ReloadWithName(CraftedArmor.IconName);

            Color colorTo = new Color(1, 1, 1, 0);
            ImgBg.GetComponent<UnityEngine.UI.Image>().color = colorTo;
            LeanTween.color(ImgBg, Color.white, 0.8f);
            LeanTween.rotate(ImgBg, 36000, 200);

            // The unlock panel's visibility follows the flag, so it stays hidden when nothing was
            // unlocked.
            UnlockImgBg.gameObject.SetActive(ArmorUnlocked);
            if(ArmorUnlocked)
            {
                UnlockArmorIcon.ReloadWithName(CraftedArmor.IconName);
                UnlockNameLabel.text = CraftedArmor.Name;
                LeanTween.move(UnlockImgBg.GetComponent<RectTransform>(), new Vector3(0f, -133f,0f), 0.8f).setEase(LeanTweenType.easeInExpo).setOnComplete(() => {
                    SoundPlayer.PlaySound(SoundIdentifier.SFX_UNLOCK_BREAD);
                });

            }

            SoundPlayer.PlaySound(SoundIdentifier.SFX_CRAFT_BREAD);
        }

        public void UpdateWith(ArmorDef armor, bool armorUnlocked)
        {
            CraftedArmor = armor;
            ArmorUnlocked = armorUnlocked;
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
