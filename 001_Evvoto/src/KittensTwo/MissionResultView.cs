/*
 * Result screen shown after a mission ends, with each kitten and the XP it earned, a success or
 * failure title, and the reward. UpdateWith stores the mission and outcome and fixes the XP
 * amount. Initialize fills the screen from those values. Close gives the XP to every assigned
 * kitten before closing, so the XP is granted only when this screen is closed.
 */
using Evvoto.Framework;
using System.Collections.Generic;
using Tacticsoft;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
	public class MissionResultView : ScreenView
	{
		[SerializeField]
		private RectTransform KittenViewsContainer;
        [SerializeField]
        private VictoryKittenView KittenView_1;
        [SerializeField]
        private VictoryKittenView KittenView_2;
        [SerializeField]
        private VictoryKittenView KittenView_3;

        [SerializeField]
        private Text TitleLabel;
        [SerializeField]
        private Text RewardLabel;

        [SerializeField]
        private RectTransform LootContainer1;
        [SerializeField]
        private BFSprite LootSprite1;
        [SerializeField]
        private Text LootText;

        [SerializeField]
        private RectTransform LootContainer2;
        [SerializeField]
        private BFSprite LootSprite2;
        [SerializeField]
        private Text CoinsQttyLabel;

        [Inject]
        public ILootFactory LootFactory { get; set; }

        private IMission Mission { get; set; }
        private bool Success { get; set; }
		private uint XPWon { get; set; }

		public void Initialize ()
		{
            // Slot 1 is filled without a null check. Slots 2 and 3 are hidden when empty, and the
            // count of shown kittens drives the positioning below.
            int numberOfKittensActive = 1;

			KittenView_1.UpdateWithKitten(Mission.Kitten1, XPWon);

			if(Mission.Kitten2 != null)
			{
				KittenView_2.UpdateWithKitten(Mission.Kitten2, XPWon);
                numberOfKittensActive++;
			}
			else
			{
				KittenView_2.gameObject.SetActive(false);
			}

			if(Mission.Kitten3 != null)
			{
				KittenView_3.UpdateWithKitten(Mission.Kitten3, XPWon);
                numberOfKittensActive++;
            }
			else
			{
				KittenView_3.gameObject.SetActive(false);
			}
			
			// Shifts the kitten row left by 30 per extra kitten: x is 60 for one kitten, 30 for
			// two and 0 for three, with y fixed at 15.
			KittenViewsContainer.anchoredPosition = new Vector2(60 - 30 * (numberOfKittensActive - 1), 15);
			
            if (Success)
            {
                TitleLabel.text = Language.Get("MissionSuccess");
                TitleLabel.color = new Color32(81, 173, 0, 255);
                RewardLabel.text = Language.Get("Reward");

                List<ILoot> loots = LootFactory.CalculateLootsWithCodes(Mission.Definition.RewardDef.Drops, false);

                // Debug check that the drops yield exactly one loot or that the reward carries
                // catnip.
                BFDebug.Assert(loots.Count == 1 || Mission.Definition.RewardDef.Catnip > 0);

                if (loots.Count > 0)
                {
                    LootSprite1.ReloadWithName(loots[0].IconName);
                    LootText.text = string.Empty;
                }
                else
                {
                    LootSprite1.ReloadWithName("bk_icon_catnip_sm");
                    LootText.text = Mission.Definition.RewardDef.Catnip.ToString();
                }

                // On success, coins are shown only when the reward includes them.
                if (Mission.Definition.RewardDef.Coins > 0)
                {
                    LootSprite2.ReloadWithName("bk_icon_coins");
                    CoinsQttyLabel.text = Mission.Definition.RewardDef.Coins.ToString();
                }
            }
            else
            {
                TitleLabel.text = Language.Get("MissionFailed");
                TitleLabel.color = new Color32(208, 2, 27, 255);
                RewardLabel.text = Language.Get("ConsolationPayment");

                // On failure the loot slot is hidden, the coin slot moves to (0, -90) and half the
                // coin reward is shown; for example, 40 coins shows 20.
                LootContainer1.gameObject.SetActive(false);

                LootContainer2.anchoredPosition = new Vector2(0, -90);

                LootSprite2.ReloadWithName("bk_icon_coins");

                CoinsQttyLabel.text = (Mission.Definition.RewardDef.Coins / 2).ToString();
            }
        }

        public void UpdateWith(IMission mission, bool success)
        {
            this.Mission = mission;
            this.Success = success;

            // A failed mission gives half the mission's XP; for example, 100 XP gives 50.
            XPWon = success ? Mission.Definition.XPWon : Mission.Definition.XPWon / 2;
        }

        public override void Close()
        {
           // Every assigned kitten receives the same XP amount.
           if(this.Mission.Kitten1 != null)
           {
               this.Mission.Kitten1.AddXP(XPWon);
           }

            if (this.Mission.Kitten2 != null)
            {
                this.Mission.Kitten2.AddXP(XPWon);
            }

            if (this.Mission.Kitten3 != null)
            {
                this.Mission.Kitten3.AddXP(XPWon);
            }

            base.Close();
        }
    }
}
