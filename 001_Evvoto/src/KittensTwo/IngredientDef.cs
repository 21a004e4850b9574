/*
 * Describes an ingredient from serialized data: a name, drop rate, required level, and up to three
 * base ingredient codes with quantities. Each code resolves to another IngredientDef through
 * DefinitionsContainer, so one recipe can lead to further recipes. As ILoot, it takes its title
 * from Name, builds an icon name from its Code, and adds one unit to an inventory on each call.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class IngredientDef : GameEntityDef, ILoot
	{
		#region Properties
		#region Def accessors
		/// <summary>
		/// Same lookup-on-read pattern as ArmorDef, with nothing cached; the matching quantity,
		/// CraftQtty1, is an int here, whereas ArmorDef uses uint.
		/// </summary>
		public IngredientDef CraftBase1Def
		{
			get
			{
				return DefinitionsContainer.DefinitionWithCode<IngredientDef>( CraftBase1 );
			}
		}

		public IngredientDef CraftBase2Def
		{
			get
			{
				return DefinitionsContainer.DefinitionWithCode<IngredientDef>( CraftBase2 );
			}
		}

		public IngredientDef CraftBase3Def
		{
			get
			{
				return DefinitionsContainer.DefinitionWithCode<IngredientDef>( CraftBase3 );
			}
		}
		#endregion Def accessors
		#region Serialized properties
		[SerializedBasicType]
		public string Name { get; private set; }

		[SerializedBasicType]
		public int CraftBase1 { get; private set; }

		[SerializedBasicType]
		public int CraftQtty1 { get; private set; }

		[SerializedBasicType]
		public int CraftBase2 { get; private set; }

		[SerializedBasicType]
		public int CraftQtty2 { get; private set; }

		[SerializedBasicType]
		public int CraftBase3 { get; private set; }

		[SerializedBasicType]
		public int CraftQtty3 { get; private set; }

		[SerializedBasicType]
		public float DropRate { get; private set; }

		[SerializedBasicType]
		public uint RequiredLevel { get; private set; }
		#endregion Serialized properties

		#region ILoot implementation
		public string Title
		{
			get
			{
                return this.Name;
            }
		}

		public string IconName
		{
			get
			{
				// A Code that prints as 12 gives "ingredient_12".
				return "ingredient_"+ Code;
            }
		}

		public void AddToInventory( IInventory inventory )
		{
			inventory.AddIngredient( this, 1 );
		}
		#endregion ILoot implementation

		#endregion Properties
	}
}
