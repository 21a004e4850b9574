/*
 * Completes an energy bundle purchase: it permanently raises the hero's maximum energy, adds the
 * bundle's energy, saves, marks the store purchase finished and shows both amounts.
 */
using System;
using Evvoto.Framework;
using Evvoto.Framework.Store;

namespace Evvoto.KittensTwo
{
	public class FinishEnergyBundlePurchaseCommand : strange.extensions.command.impl.Command {
		[Inject] public IEnergyBundle EnergyBundle { get; set; }
		[Inject] public IHero Hero { get; set; }
		[Inject] public GameLoaderSignals.SaveGameSignal SaveGameSignal { get; set; }
		[Inject] public IStore Store { get; set; }
		[Inject] public IMessagePopup Popup { get; set; }
		public override void Execute () {
			BFDebug.AssertNotNull (EnergyBundle);
			Hero.IncreaseMaxEnergy (EnergyBundle.PermanentMaxEnergyIncrease);
			Hero.AddEnergy (EnergyBundle.EnergyIncrease);
			SaveGameSignal.Dispatch ();
			Store.FinishPurchaseForProductWithId(EnergyBundle.Id);
			// Example: EnergyIncrease 50 and PermanentMaxEnergyIncrease 10 read "You just earned
			// 50 energy points and a permanent 10 max energy boost!"
			Popup.Open(String.Format("You just earned {0} energy points and a permanent {1} max energy boost!", EnergyBundle.EnergyIncrease, EnergyBundle.PermanentMaxEnergyIncrease));
		}
	}
}
