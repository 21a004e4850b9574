/*
 * Confirms unlocking a kitten breed, working from its definition rather than from an owned kitten.
 * Initialize shows the breed, the treat and coin costs, and the bank balance. Unlock passes the
 * definition to the unlock signal and closes. UpdateWithKitten must be called before Initialize.
 */
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class ConfirmUnlockView : ScreenView
    {

        #region Shortcuts

        [SerializeField]
        public Text KittenNameLabel;
        [SerializeField]
        public Text TreatsCostLabel;
        [SerializeField]
        public Text CoinsBankLabel;
        [SerializeField]
        public Text CoinsCostLabel;
        [SerializeField]
        public BFButton UnlockButton;
        [SerializeField]
        public BFSprite KittenIcon;

        #endregion

        #region Properties

        [Inject]
        public IBank Bank { get; set; }
        [Inject]
        public SquadViewSignals.UnlockKitten UnlockKittenSignal { get; set; }
        [Inject]
        public SquadViewSignals.EnterConfirmUnlock EnterConfirmUnlockSignal { get; set; }
        private KittenDef Kitten { get; set; }

        #endregion

        #region Public Operations

        public void Initialize()
        {
            KittenNameLabel.text = string.Format(Language.Get("UnlockLine1"), Kitten.Breed);
            CoinsBankLabel.text = string.Format(Language.Get("YouHaveCoins"), Bank.Coins);
            TreatsCostLabel.text = string.Format(Language.Get("UnlockTreats"), Kitten.TreatsForUnlock); 
            CoinsCostLabel.text = Kitten.CoinsForUnlock.ToString();
            KittenIcon.ReloadWithName(Kitten.IconName);
            // Unlock is allowed when the bank's coins are at least the definition's
            // CoinsForUnlock; treats are only displayed.
            UnlockButton.IsEnabled = Bank.Coins >= Kitten.CoinsForUnlock;
            EnterConfirmUnlockSignal.Dispatch();    
        }

        public void UpdateWithKitten(KittenDef kitten)
        {
            Kitten = kitten;
        }

        public void Unlock()
        {
            UnlockKittenSignal.Dispatch(Kitten);
            Close();
        }

        #endregion
    }
}
