/*
 * Shows one slot in the list of the hero's unlocked breads and lets the player equip it on a
 * kitten. UpdateWith stores the slot index and kitten, and Initialize or UpdateWith then runs
 * PostInitialize. PostInitialize either hides the slot or shows its icon and a check mark.
 * PostInitialize is skipped in UpdateWith until Hero has been injected. Equip writes the chosen
 * bread onto the kitten and reports it to analytics.
 */
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;
using System.Collections.Generic;

namespace Evvoto.KittensTwo
{
    public class BreadView : InjectedView
    {
        [SerializeField]
        public BFButtonSpriteLoader IconLoader;
        [SerializeField]
        public Image IconCheck;
        [SerializeField]
        public Image Overlay;

        //Injected
        [Inject]
        public IHero Hero { get; set; }
        [Inject]
        public IAnalyticsHub AnalyticsHub { get; set; }

        /// <summary>
        /// The kitten whose equipped bread is compared against and changed; set by UpdateWith.
        /// </summary>
        private IKitten Kitten { get; set; }
        /// <summary>
        /// Position in Hero.UnlockedBreads that this slot stands for.
        /// </summary>
        private uint Index { get; set; }

        public void Initialize()
        {
            // Overlay starts hidden; nothing else here turns it on.
            Overlay.gameObject.SetActive(false);

            PostInitialize();
        }

        public void UpdateWith(uint idx, IKitten k)
        {
            this.Kitten = k;
            Index = idx;

            // Hero is null until injection has run, so refreshing is deferred to Initialize in
            // that case.
            if (Hero != null)
            {
                PostInitialize();
            }
        }

        public void Equip()
        {
            // An index past the end of the unlocked list does nothing, matching the slot being
            // hidden in PostInitialize.
            if (Index < Hero.UnlockedBreads.Count)
            {
                Kitten.UpdateBreadCode(Hero.UnlockedBreads[(int)Index]);

                // Reports the kitten's bread code after the update, so the event carries the bread
                // just equipped.
                AnalyticsHub.NewEvent("WearCosmeticBread", new Dictionary<string, object> { { "BreadId", Kitten.BreadCode } });
            }
        }

        private void PostInitialize()
        {
            // Slots beyond the unlocked count hide themselves. For example, with 3 unlocked
            // breads, slots 0 to 2 show and slot 3 hides.
            if (Index >= Hero.UnlockedBreads.Count)
            {
                gameObject.SetActive(false);
                return;
            }
            else
            {
                gameObject.SetActive(true);
            }

            // The icon asset name is the bread code with an "armor_" prefix.
            IconLoader.AssetName = "armor_" + Hero.UnlockedBreads[(int)Index];
            IconLoader.ReloadAsset();
            // The check mark shows only on the slot whose bread the kitten currently wears.
            IconCheck.gameObject.SetActive(Kitten.BreadCode == Hero.UnlockedBreads[(int)Index]);
        }
    }
}
