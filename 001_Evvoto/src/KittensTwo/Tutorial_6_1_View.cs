/*
 * On Initialize, opens the menu by signal and grants coins and treats. It then marks the step
 * mandatory and shows its localized text.
 */
using Evvoto.Framework;
using Evvoto;

namespace Evvoto.KittensTwo
{
	public class Tutorial_6_1_View : Tutorial_View
	{
		#region Injects
		[Inject]					public IBank							Bank { get; set;}
		[Inject]					public IInventory						Inventory { get; set;}
		[Inject]					public IDefinitionsContainer 			DefinitionsContainer {get;set;}
		[Inject]					public TutorialSignals.ForceOpenMenu	ForceOpenMenuSignal { get; set;}
		#endregion

		public void Initialize()
		{
			ForceOpenMenuSignal.Dispatch ();
			// Each call adds 600 coins and 20 treats for the kitten definition with code 2, and
			// nothing here checks for an earlier grant.
			this.Bank.AddCoins (600);
			this.Inventory.AddTreatsForKitten(this.DefinitionsContainer.DefinitionWithCode<KittenDef>(2), 20);
			this.IsMandatory = true;
			this.ShowText (Language.Get ("Tutorial_6_1_Text"));
		}
	}
}
