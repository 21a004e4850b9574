/*
 * Settles a finished mission: it counts the mission on the hero, builds its reward, rolls success
 * against the mission's chance, and pays the full reward on success or half the coins on failure.
 * It then plays a sound, shows the result screen, removes the mission from the list, signals the
 * change and reports an analytics event.
 */
using System;
using strange.extensions.command.impl;
using Evvoto.Framework;
using UnityEngine;
using System.Collections.Generic;

namespace Evvoto.KittensTwo
{
    public class CollectMissionCommand : Command
    {
        #region Injected properties
        [Inject]
        public IMission Mission { get; set; }

        [Inject]
        public IBank Bank { get; set; }

        [Inject]
        public IHero Hero { get; set; }

        [Inject]
        public IInventory Inventory { get; set; }

        [Inject]
        public IMissions Missions { get; set; }

        [Inject]
        public IEntitiesFactory EntitiesFactory { get; set; }

        [Inject]
        public MissionsViewSignals.MissionsUpdated MissionsUpdatedSignal { get; set; }

        [Inject]
        public IScreen Screen { get; set; }

        [Inject]
        public IAnalyticsHub AnalyticsHub { get; set; }

		[Inject]
		public ISoundPlayer SoundPlayer { get; set; }
        #endregion

        public override void Execute()
        {
            Hero.MissionsCompleted++;
            Hero.MissionsCompletedThisDay++;
            IReward rewardsDef = EntitiesFactory.CreateEntity<IReward, RewardDef>(Mission.Definition.RewardDef);

            // Random.Range with int bounds returns 0 to 99, so a SuccessChance of 70 succeeds on
            // 70 of the 100 values; 0 never succeeds and 100 or more always does.
            bool successfullMission = UnityEngine.Random.Range(0, 100) < Mission.SuccessChance;
            if (successfullMission)
            {

                Bank.AddCoins(rewardsDef.Coins);
                Bank.AddCatnip(rewardsDef.Catnip);
                Hero.AddEnergy(rewardsDef.Energy);

                foreach (ILoot l in rewardsDef.Loots)
                    Inventory.AddLoot(l);
            }
            else
            {
                // On failure only coins are paid; catnip, energy and loot are left out.
                Bank.AddCoins(rewardsDef.Coins / 2);
            }
            SoundPlayer.PlaySound(SoundIdentifier.SFX_UNLOCK_UPGRADE_KITTEN);
            var resultView = Screen.Open<MissionResultView>();
            resultView.UpdateWith(Mission, successfullMission);

            // The result view is handed the mission before it is collected, and the
            // missions-updated signal follows so listeners see the list without it.
            Missions.CollectMission(Mission);

            MissionsUpdatedSignal.Dispatch();

            AnalyticsHub.NewEvent("CompleteMission", new Dictionary<string, object>() {
                {"MissionId", Mission.Code},
                {"Succeed", successfullMission}
            });
        }

    }
}
