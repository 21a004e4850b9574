/*
 * Raises a skill by one level for one hero skill point plus a level-based coin cost. The skill's
 * level must stay below the kitten's level. After the upgrade it plays the purchase sound and logs
 * an analytics event.
 */
using Evvoto.Framework;
using strange.extensions.command.impl;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class UpgradeSkillCommand : Command
    {
        [Inject] public ISkill Skill { get; set; }
        [Inject] public IKitten Kitten { get; set; }
        [Inject] public IHero Hero { get; set; }
        [Inject] public IBank Bank { get; set; }

        [Inject] public IMessagePopup MessagePopup { get; set; }
        [Inject] public IScreen Screen { get; set; }
        [Inject] public ISoundPlayer SoundPlayer { get; set; }
        [Inject] public IAnalyticsHub AnalyticsHub { get; set; }

        public override void Execute()
        {
            // Cost grows linearly with the current level: the base plus Level times the increment,
            // so at level 3 it is the base plus three increments.
            uint coinsForUpgrade = Constants.Hero.SkillPointsUpgradeBaseCost + Skill.Level * Constants.Hero.SkillPointsUpgradeIncCost;

            if (Skill.Level < Kitten.Level && Hero.SkillPoints > 0 && Bank.Coins >= coinsForUpgrade)
            {
                Hero.SkillPoints--;
                Bank.SpendCoins(coinsForUpgrade);
                Skill.Level++;

                SoundPlayer.PlaySound(SoundIdentifier.SFX_PURCHASE);

                AnalyticsHub.NewEvent("UpgradeSkill", new System.Collections.Generic.Dictionary<string, object>() {
                    { "KittenId", Kitten.Code },
                    { "KittenLevel", Kitten.Level },
                    { "SkillId", Skill.Code },
                    { "SkillLevel", Skill.Level }
                });
            }
            else if (Bank.Coins < coinsForUpgrade)
            {
                // Coins are tested before the other conditions, so a player short of both coins
                // and skill points sees the coin message. The refill screen opens only when coins
                // suffice but the level cap or missing points block the upgrade.
                MessagePopup.Open(Language.Get("Messages.NotEnoughCoins"));
            }
            else
            {
                Screen.Open<SkillPointsRefillView>();
            }
        }
    }
}
