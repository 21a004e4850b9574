/*
 * One mission tile: it fills name, duration, required level, up to four trait badges and a single
 * reward icon from the mission's definition. The reward icon needs LootFactory, so it is drawn by
 * AfterInitLoad. That step runs from Initialize or from UpdateWithMission, whichever finds both
 * the mission and the injected factory present. Tapping the tile opens MissionConfigView for the
 * same mission.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Evvoto.KittensTwo
{
    public class MissionView : Evvoto.Framework.InjectedView
    {
        [SerializeField]
        private Text MissionNameLabel;
        [SerializeField]
        private Text MissionTimeLabel;
        [SerializeField]
        private Text MissionLevelLabel;
        
        [SerializeField]
        private Image Trait1BG;
        [SerializeField]
        private Evvoto.Framework.BFSprite Trait1Icon;

        [SerializeField]
        private Image Trait2BG;
        [SerializeField]
        private Evvoto.Framework.BFSprite Trait2Icon;
        
        [SerializeField]
        private Image Trait3BG;
        [SerializeField]
        private Evvoto.Framework.BFSprite Trait3Icon;

        [SerializeField]
        private Image Trait4BG;
        [SerializeField]
        private Evvoto.Framework.BFSprite Trait4Icon;

        [SerializeField]
        private Evvoto.Framework.BFSprite LootSprite;
        [SerializeField]
        private Text LootText;

        //Injected
        [Inject]
        public Evvoto.Framework.IViewFactory ViewFactory {get;set;}
        [Inject]
        public Evvoto.KittensTwo.ILootFactory LootFactory {get;set;}
        [Inject]
        public Evvoto.Framework.IScreen Screen {get;set;}

        /// <summary>
        /// Set only by UpdateWithMission; null until then, which makes AfterInitLoad a no-op.
        /// </summary>
        private IMission Mission {get;set;}

        public void Initialize()
        {
            // Covers the case where the mission was assigned before injection; if it was not
            // assigned yet, AfterInitLoad returns without drawing.
            AfterInitLoad();
        }

        public void UpdateWithMission(IMission mission)
        {
            Mission = mission;

            Evvoto.Framework.BFDebug.AssertNotNull(Mission);

            // The display name is a localised key built from the mission code.
            this.MissionNameLabel.text = Language.Get("MissionName_" + Mission.Code);
            
            // Duration is in minutes. For example, 120 gives durationH 2 and the label "2 hr",
            // while 45 gives durationH 0 and the label "45 min".
            int durationH = Mission.Definition.Duration/60;
            int durationM = Mission.Definition.Duration;
            if(durationH > 0)
            {
                this.MissionTimeLabel.text = durationH + " hr";
                // Durations of an hour or more are expected to be whole hours, since the label
                // drops any remaining minutes.
                Evvoto.Framework.BFDebug.Assert(durationM%60 == 0);
            }
            else
            {
                this.MissionTimeLabel.text = durationM + " min";
            }                

            this.MissionLevelLabel.text = "L" + Mission.Definition.RequiredLevel;

            // A trait value of zero or less means that slot is unused, and its background,
            // together with the icon inside it, is hidden.
            if(Mission.Definition.PossitiveTrait1 > 0) 
            {
                this.Trait1BG.gameObject.SetActive(true);
                this.Trait1Icon.ReloadWithName(Mission.Definition.PossitiveTrait1Def.IconName);
            }
            else 
            {
                this.Trait1BG.gameObject.SetActive(false);
            }

            if(Mission.Definition.PossitiveTrait2 > 0) 
            {
                this.Trait2BG.gameObject.SetActive(true);
                this.Trait2Icon.ReloadWithName(Mission.Definition.PossitiveTrait2Def.IconName);
            }
            else 
            {
                this.Trait2BG.gameObject.SetActive(false);
            }

            if(Mission.Definition.PossitiveTrait3 > 0) 
            {
                this.Trait3BG.gameObject.SetActive(true);
                this.Trait3Icon.ReloadWithName(Mission.Definition.PossitiveTrait3Def.IconName);
            }
            else 
            {
                this.Trait3BG.gameObject.SetActive(false);
            }

            // The fourth badge is the mission's negative trait.
            if(Mission.Definition.NegativeTrait > 0) 
            {
                this.Trait4BG.gameObject.SetActive(true);
                this.Trait4Icon.ReloadWithName(Mission.Definition.NegativeTraitDef.IconName);
            }
            else 
            {
                this.Trait4BG.gameObject.SetActive(false);
            }

            // LootFactory is null before injection; in that case Initialize draws the reward
            // later.
            if (LootFactory != null)
                AfterInitLoad();


        }

        private void AfterInitLoad()
        {
            if(Mission != null)
            {
                // Expands the reward's drop codes into loot entries.
                List<ILoot> loot = LootFactory.CalculateLootsWithCodes(Mission.Definition.RewardDef.Drops, false);

                // A mission is expected to have exactly one drop, or else a catnip reward.
                Evvoto.Framework.BFDebug.Assert(loot.Count == 1 || Mission.Definition.RewardDef.Catnip != 0); //For now, only one drop per mission
                // A drop takes precedence: its icon shows with no amount. Only when there are no
                // drops does the catnip icon and count appear.
                if(loot.Count > 0)
                {
                    LootSprite.ReloadWithName(loot[0].IconName);
                    LootText.text = string.Empty;
                }
                else //else there's catnip loot
                {
                    LootSprite.ReloadWithName("bk_icon_catnip_sm");
                    LootText.text = Mission.Definition.RewardDef.Catnip.ToString();
                }
            }
        }

        public void OnInteract()
        {
            // Opens the config screen and passes this tile's mission to it.
            MissionConfigView missionConfigView = Screen.Open<MissionConfigView>();
            missionConfigView.UpdateWithMission(this.Mission);
        }


    }
}
