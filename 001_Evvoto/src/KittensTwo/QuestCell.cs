/*
 * Table cell for one quest. UpdateWith shows progress toward the required quantity, turns on
 * collecting once the quest is complete, and picks one reward to display. Collect opens the
 * quest-complete screen for the stored quest and then dispatches CollectQuest with it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Tacticsoft;
using Evvoto.Framework;
using Extensions = Evvoto.Framework.Extensions;

namespace Evvoto.KittensTwo
{
    public class QuestCell : TableViewCell
    {
        [SerializeField]
        private BFSprite LootSprite;
        [SerializeField]
        private Evvoto.Framework.BFLabel QttyLabel;
        [SerializeField]
        private BFLabel DescriptionLabel;
        [SerializeField]
        private BFLabel ProgressLabel;
        [SerializeField]
        private ProgressBar ProgressPB;
        [SerializeField]
        private BFSprite BackgroundSprite;
        [SerializeField]
        private Button CollectBtn;
        [SerializeField]
        private BFButton CollectOverlayButton;

        /// <summary>
        /// Quest shown by this cell; set by UpdateWith and used by Collect.
        /// </summary>
        private QuestDef Quest;

        //Injected
        [Inject]
        public QuestsViewSignals.CollectQuest CollectQuestSignal {get;set;}
        [Inject]
        public ILootFactory LootFactory { get; set; }
        [Inject]
        public IScreen Screen { get; set; }


        //UI Callbacks
        public void Collect()
        {
            // The completion screen is opened and filled before the collect signal goes out.
            QuestCompleteView questCompleteView = Screen.Open<QuestCompleteView>();
            questCompleteView.UpdateWith(this.Quest);

            CollectQuestSignal.Dispatch(this.Quest);
        }

        public void UpdateWith(QuestDef quest, IHero hero, IWorld world)
        {
            Quest = quest;

            int requiredQtty = quest.RequiredQtty;
            int completedQtty = quest.CompletedQttyFor(hero, world);
            // Progress is capped at the requirement. For example, 7 done of 5 required shows "5/5"
            // and a full bar.
            completedQtty = Mathf.Min(requiredQtty, completedQtty);

            // Float division, so 2 of 5 gives 0.4 rather than the integer result 0.
            ProgressPB.NonAnimatedCurrentProgress = (float)completedQtty/(float)requiredQtty;
            ProgressLabel.Text = completedQtty + "/" + requiredQtty;
            DescriptionLabel.Text = quest.QuestDescription;

            // The collect button, the enabled overlay button and the gold panel appear only when
            // the capped count equals the requirement.
            CollectBtn.gameObject.SetActive(requiredQtty == completedQtty);
            CollectOverlayButton.IsEnabled = requiredQtty == completedQtty;
            BackgroundSprite.ReloadWithName((requiredQtty == completedQtty) ? "bk_panel_gold" : "bk_panel_white_translucent");

            // Only one reward is shown, in this order of preference: coins, catnip, energy, then
            // item drops.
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
            else if(quest.RewardDef.Energy > 0)
            {
                LootSprite.ReloadWithName("bk_icon_energy");
                QttyLabel.Text = quest.RewardDef.Energy.ToString();
            }
            else 
            {
                List<ILoot> loot = LootFactory.CalculateLootsWithCodes(quest.RewardDef.Drops, false);

                // A quest that pays in drops is expected to have exactly one; with none, the
                // sprite and label keep whatever they showed before.
                BFDebug.Assert(loot.Count == 1); //For now, allow only one drop per quest
                if(loot.Count > 0)
                {
                    this.LootSprite.ReloadWithName(loot[0].IconName);
                    this.QttyLabel.Text = string.Empty;
                }
            }

        }
    }

}
