/*
 * On Initialize, opens the menu by signal and grants treats and coins tied to one kitten
 * definition. It then marks the step mandatory and shows its text.
 */
using Evvoto.Framework;
using Evvoto;

namespace Evvoto.KittensTwo
{
	public class Tutorial_4_3_View : Tutorial_View
	{
		#region Injects
		[Inject]					public IInventory						Inventory { get; set;}
		[Inject]					public IBank							Bank { get; set;}
		[Inject]					public IDefinitionsContainer 			DefinitionsContainer {get;set;}
		[Inject]					public TutorialSignals.ForceOpenMenu	ForceOpenMenuSignal { get; set;}
		#endregion

		public void Initialize()
		{
			var siameseDef = this.DefinitionsContainer.DefinitionWithCode<KittenDef> (4);

			this.ForceOpenMenuSignal.Dispatch ();
			this.Inventory.AddTreatsForKitten (siameseDef, 10);
			// The coin grant equals the definition's CoinsForUnlock, so a value of 500 there adds
			// exactly 500 coins alongside the 10 treats.
			this.Bank.AddCoins (siameseDef.CoinsForUnlock);
			this.IsMandatory = true;
			this.ShowText (Language.Get ("Tutorial_4_3_Text"));
		}
	}
}
