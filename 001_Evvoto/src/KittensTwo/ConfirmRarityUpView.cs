/*
 * Confirms raising a kitten's rarity. Initialize fills the labels, the icon and the coin check
 * from the kitten passed earlier to UpdateWithKitten. Unlock hands that kitten to the evolution
 * signal and then closes.
 */
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class ConfirmRarityUpView : ScreenView
    {

        #region Shortcuts

        [SerializeField]
        public Text KittenNameLabel;
        [SerializeField]
        public Text TreatsCostLabel;
        [SerializeField]
        public Text NewRarityLabel;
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
        public SquadViewSignals.UpgradeKittenEvolution UpgradeEvolutionSignal { get; set; }
        [Inject]
        public SquadViewSignals.EnterConfirmRarityUp EnterConfirmRarityUpSignal { get; set; }

        private IKitten Kitten { get; set; }

        #endregion

        #region Public Operations

        public void Initialize()
        {
            KittenNameLabel.text = Language.Get ("Upgrade") + " " + Kitten.Definition.Name;
            CoinsBankLabel.text = string.Format(Language.Get("YouHaveCoins"), Bank.Coins);
            TreatsCostLabel.text = string.Format(Language.Get("UpgradeTreats"), Kitten.TreatsForNextEvolution); 
            // The shown rarity is one above the current one: evolution level 2 reads the text for
            // the key Rarity_3.
            NewRarityLabel.text = Language.Get("NewRarity") + " " + Language.Get("Rarity_" + (Kitten.EvolutionLevel + 1));
            CoinsCostLabel.text = Kitten.UpgradeEvolutionCost.ToString();
            KittenIcon.ReloadWithName(Kitten.Definition.IconName);
            // Only coins gate the button; the treat count is shown but not checked here.
            UnlockButton.IsEnabled = Bank.Coins >= Kitten.UpgradeEvolutionCost;
            EnterConfirmRarityUpSignal.Dispatch();    
        }

        public void UpdateWithKitten(IKitten kitten)
        {
            Kitten = kitten;
        }

        public void Unlock()
        {
            UpgradeEvolutionSignal.Dispatch(Kitten);
            Close();
        }

        #endregion
    }
}
