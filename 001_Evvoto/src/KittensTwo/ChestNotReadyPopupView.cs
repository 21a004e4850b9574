/*
 * Popup for the daily reward chest: it shows a claim button when the merchant's reward is ready,
 * and otherwise the collect label and either the subscription chest or the regular chest with an
 * upgrade button. Start renders once and then a coroutine re-renders every second, while Update
 * rewrites the countdown text every frame. UpgradeChest dispatches the merchant-button signal and
 * Claim dispatches the claim signal, and both then close the popup.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System.Collections;
using Evvoto.Framework;
using Evvoto.KittensTwo;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
    public class ChestNotReadyPopupView : ScreenView
    {
        #region Injected properties
        [Inject]
        public IMerchant Merchant { get; set; }

        [Inject]
        public HomeSignals.MerchantButtonTapped OpenMerchant { get; set; }

        [Inject]
        public MerchantSignals.ClaimDailyRewardButtonTapped ClaimButtonTapped { get; set; }
        #endregion


        #region Editable references

        [SerializeField]
        private BFLabel TimeLabel;

        [SerializeField]
        private BFLabel CollectLabel;

        [SerializeField]
        private BFLabel ReadyLabel;

        [SerializeField]
        private BFButton ClaimButton;

        [SerializeField]
        private BFButton UpgradeButton;

        [SerializeField]
        private BFSprite ChestSprite;

        [SerializeField]
        private BFSprite SubscriptionChestSprite;

        #endregion

        /// <summary>
        /// Visibility is written only when it differs, so the per-second refresh does not reassign
        /// an unchanged value.
        /// </summary>
        private void ShowClaim()
        {
            if (!ClaimButton.Visible)
                ClaimButton.Visible = true;
        }

        private void HideClaim()
        {
            if (ClaimButton.Visible)
                ClaimButton.Visible = false;
        }



        #region Implementation
        protected override void Start()
        {
            base.Start();

            RenderButtons();

            StartCoroutine(UpdateButtons());
        }

        private void RenderButtons()
        {
            // When the reward is ready the countdown is hidden and only the ready label and claim
            // button remain.
            if (Merchant.IsDailyRewardReady)
            {
                ShowClaim();
                HideUpgrade();

                UpgradeButton.Visible = false;
                CollectLabel.Visible = false;
                ReadyLabel.Visible = true;
                TimeLabel.Visible = false;
            }
            else
            {
                // A bought subscription chest hides the upgrade offer and swaps in the
                // subscription chest sprite; without it, the regular chest shows along with the
                // upgrade button.
                if (Merchant.HasPurchasedSubscriptionChest)
                {
                    HideUpgrade();

                    SubscriptionChestSprite.Visible = true;
                    ChestSprite.Visible = false;
                }
                else
                {
                    ShowUpgrade();

                    SubscriptionChestSprite.Visible = false;
                    ChestSprite.Visible = true;
                }

                HideClaim();

                CollectLabel.Visible = true;
                ReadyLabel.Visible = false;
            }
        }

        private IEnumerator UpdateButtons()
        {
            // Loops without end; Unity stops the coroutine when this component's GameObject is
            // deactivated or destroyed, which is what ends the refresh.
            while (true)
            {
                yield return new WaitForSeconds(1);
                RenderButtons();
            }
        }

        private void ShowUpgrade()
        {
            if (!UpgradeButton.Visible)
                UpgradeButton.Visible = true;
        }

        private void HideUpgrade()
        {
            if (UpgradeButton.Visible)
                UpgradeButton.Visible = false;
        }

        protected override void Update()
        {
            base.Update();

            // Formats the remaining seconds as hours, minutes and seconds appended to an empty
            // string, so the label follows the countdown every frame, whether or not it is
            // visible.
            TimeLabel.Text = "".AppendFormatHHMMSS(Merchant.SecondsUntilDailyRewardIsReady);
        }
        #endregion


        public void UpgradeChest()
        {
            OpenMerchant.Dispatch();
            this.Close();
        }

        public void Claim()
        {
			ClaimButtonTapped.Dispatch();
            this.Close();
        }
    }
}
