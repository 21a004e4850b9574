/*
 * On Initialize, grants armor and coins to the player, then marks the step mandatory and shows its
 * localized text.
 */
using Evvoto.Framework;
using Evvoto;

namespace Evvoto.KittensTwo
{
	public class Tutorial_3_5_View : Tutorial_View
	{
		#region Injects
		[Inject]					public IBank							Bank { get; set;}
		[Inject]					public IInventory						Inventory { get; set;}
		[Inject]					public IDefinitionsContainer 			DefinitionsContainer {get;set;}
		#endregion

		public void Initialize()
		{
			// Armor comes from definitions looked up by code, with quantities 1, 1 and 3, five
			// pieces in all, plus 100 coins. Nothing here checks for an earlier grant, so each
			// call adds them again.
			this.Inventory.AddArmor (this.DefinitionsContainer.DefinitionWithCode<ArmorDef> (20001), 1);
			this.Inventory.AddArmor (this.DefinitionsContainer.DefinitionWithCode<ArmorDef> (20002), 1);
			this.Inventory.AddArmor (this.DefinitionsContainer.DefinitionWithCode<ArmorDef> (20003), 3);

			this.Bank.AddCoins (100);
			this.IsMandatory = true;
			this.ShowText (Language.Get ("Tutorial_3_5_Text"));
		}
	}
}
