/*
 * Table cell for a running mission. It shows the mission's name, its success chance, a countdown
 * or a ready state, the assigned kittens and the reward icon, and it dispatches a collect signal
 * when tapped after the timer ends. UpdateWithMission stores the mission and fills the labels. It
 * fills the reward part only if LootFactory has already been injected; otherwise Initialize fills
 * it when the mediator registers. Initialize also starts a once-per-second refresh of the status
 * label and background, which TearDown cancels.
 */
using System.Collections.Generic;
using Tacticsoft;
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;
using strange.extensions.mediation.impl;

namespace Evvoto.KittensTwo
{
    public class InProgressMissionCell : TableViewCell
    {
        [SerializeField]
        private Text MissionNameLabel;
        [SerializeField]
        private Text MissionChanceLabel;
        [SerializeField]
        private Text MissionStatusLabel;
        [SerializeField]
        private BFSprite LootSprite;
        [SerializeField]
        private Text LootText;
        [SerializeField]
        private SmallKittenHudView KittenHud1;
        [SerializeField]
        private SmallKittenHudView KittenHud2;
        [SerializeField]
        private SmallKittenHudView KittenHud3;
        [SerializeField]
        private BFSprite BackgroundSprite;

        /// <summary>
        /// Checked for null in UpdateWithMission before use, but Initialize uses it without a
        /// check.
        /// </summary>
        [Inject]
        public ILootFactory LootFactory { get; set; }
        [Inject]
        public MissionsViewSignals.CollectMission CollectMissionSignal { get; set; }

        /// <summary>
        /// Set by UpdateWithMission. UpdateTimers, AfterInitLoad and OnInteract read it without a
        /// null check, so UpdateWithMission must have run before Initialize.
        /// </summary>
        private IMission Mission { get; set; }

        public void Initialize()
        {
            AfterInitLoad();

            // Unity's InvokeRepeating first calls the method one second after Initialize, then
            // every second. It looks the method up by name, so renaming UpdateTimers stops the
            // refresh without any compile error.
            InvokeRepeating("UpdateTimers", 1, 1);
        }

        public void TearDown()
        {
            // Cancels every Invoke pending on this component, which stops the repeating timer
            // refresh.
            this.CancelInvoke();
        }

        private void UpdateTimers()
        {
            // Uses the same branching as UpdateWithMission. A positive remaining time shows
            // HH:MM:SS on the translucent panel; zero or less shows the localised ready text on
            // the gold panel.
            if (Mission.RemainingTime > 0)
            {
                MissionStatusLabel.text = string.Empty.AppendFormatHHMMSS(Mission.RemainingTime);
                BackgroundSprite.ReloadWithName("bk_panel_white_translucent");
            }
            else
            {
                MissionStatusLabel.text = Language.Get("MissionReady");
                BackgroundSprite.ReloadWithName("bk_panel_gold");
            }
        }

        public void UpdateWithMission(IMission mission)
        {
            this.Mission = mission;

            BFDebug.AssertNotNull(this.Mission);

            // The localisation key is built from the mission code; for example, code 3 looks up
            // MissionName_3.
            MissionNameLabel.text = Language.Get("MissionName_" + Mission.Code);
            MissionChanceLabel.text = Mission.SuccessChance + "% " + Language.Get("Chance");

            if (Mission.RemainingTime > 0)
            {
                MissionStatusLabel.text = string.Empty.AppendFormatHHMMSS(Mission.RemainingTime);
                BackgroundSprite.ReloadWithName("bk_panel_white_translucent");
            }
            else
            {
                MissionStatusLabel.text = Language.Get("MissionReady");
                BackgroundSprite.ReloadWithName("bk_panel_gold");
            }

            // Stars and level are hidden on each of the three kitten slots, and a slot with no
            // kitten assigned is deactivated.
            KittenHud1.ShowStars = false;
            KittenHud1.ShowLevel = false;

            if (Mission.Kitten1 != null)
            {
                KittenHud1.gameObject.SetActive(true);
                KittenHud1.UpdateWithKittenInfo(Mission.Kitten1);
            }
            else
            {
                KittenHud1.gameObject.SetActive(false);
            }

            KittenHud2.ShowStars = false;
            KittenHud2.ShowLevel = false;

            if (Mission.Kitten2 != null)
            {
                KittenHud2.gameObject.SetActive(true);
                KittenHud2.UpdateWithKittenInfo(Mission.Kitten2);
            }
            else
            {
                KittenHud2.gameObject.SetActive(false);
            }

            KittenHud3.ShowStars = false;
            KittenHud3.ShowLevel = false;

            if (Mission.Kitten3 != null)
            {
                KittenHud3.gameObject.SetActive(true);
                KittenHud3.UpdateWithKittenInfo(Mission.Kitten3);
            }
            else
            {
                KittenHud3.gameObject.SetActive(false);
            }

            // Without an injected factory the reward display is skipped here; the mediator's call
            // to Initialize fills it later through AfterInitLoad.
            if (LootFactory != null)
            {
                AfterInitLoad();
            }
        }

        private void AfterInitLoad()
        {
            List<ILoot> loots = LootFactory.CalculateLootsWithCodes(Mission.Definition.RewardDef.Drops, false);

            // Debug check that the drops yield exactly one loot or that the reward carries catnip.
            BFDebug.Assert(loots.Count == 1 || Mission.Definition.RewardDef.Catnip > 0);

            // Only the first loot's icon is shown, with an empty count. With no loot, the catnip
            // icon and the catnip amount are shown instead.
            if (loots.Count > 0)
            {
                LootSprite.ReloadWithName(loots[0].IconName);
                LootText.text = string.Empty;
            }
            else
            {
                LootSprite.ReloadWithName("bk_icon_catnip_sm");
                LootText.text = Mission.Definition.RewardDef.Catnip.ToString();
            }
        }

        public void OnInteract()
        {
            // The collect signal is dispatched only when the remaining time is exactly zero.
            if (Mission.RemainingTime == 0)
            {
                CollectMissionSignal.Dispatch(Mission);
            }
        }
    }
}
