/*
 * Describes one armor item from serialized fields: a name, rarity, required level, drop rate,
 * combat stat modifiers, and a recipe of up to three ingredient codes with quantities. The Def
 * accessors turn each stored ingredient code into its IngredientDef through DefinitionsContainer
 * each time they are read. As ILoot, the armor gives a title from Name and an icon name built from
 * its Code, and it can add itself to an inventory.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class ArmorDef : GameEntityDef, ILoot
	{
		#region Properties
		#region Def accessors
		/// <summary>
		/// Nothing is cached here, so every read repeats the lookup by code; the second and third
		/// accessors follow the same pattern.
		/// </summary>
		public IngredientDef CraftIngredient1Def
		{
			get { return DefinitionsContainer.DefinitionWithCode<IngredientDef>( CraftIngredient1 ); }
		}
		
		public IngredientDef CraftIngredient2Def
		{
			get { return DefinitionsContainer.DefinitionWithCode<IngredientDef>( CraftIngredient2 ); }
		}
		
		public IngredientDef CraftIngredient3Def
		{
			get { return DefinitionsContainer.DefinitionWithCode<IngredientDef>( CraftIngredient3 ); }
		}
		#endregion Def accessors
		#region Serialized properties
		[SerializedBasicType]
		public string Name { get; private set; }

		[SerializedBasicType]
		public uint Rarity { get; private set; }

		[SerializedBasicType]
		public uint RequiredLevel { get; private set; }


		[SerializedBasicType]
		public int CraftIngredient1 { get; private set; }

		[SerializedBasicType]
		public uint CraftIngredient1Qtty { get; private set; }


		[SerializedBasicType]
		public int CraftIngredient2 { get; private set; }

		[SerializedBasicType]
		public uint CraftIngredient2Qtty { get; private set; }


		[SerializedBasicType]
		public int CraftIngredient3 { get; private set; }

		[SerializedBasicType]
		public uint CraftIngredient3Qtty { get; private set; }

		[SerializedBasicType]
		public float DropRate { get; private set; }


		[SerializedBasicType]
		public int HitPoints { get; private set; }

		[SerializedBasicType]
		public int PhysicalAttack { get; private set; }

		[SerializedBasicType]
		public int MagicalAttack { get; private set; }

		[SerializedBasicType]
		public int PhysicalDefense { get; private set; }

		[SerializedBasicType]
		public int MagicalDefense { get; private set; }

		[SerializedBasicType]
		public int HPRegen { get; private set; }

		[SerializedBasicType]
		public int EnergyRegen { get; private set; }

		[SerializedBasicType]
		public int LifeStealing { get; private set; }

		[SerializedBasicType]
		public int CriticalDamage { get; private set; }

		[SerializedBasicType]
		public int CriticalChance { get; private set; }

		#endregion Serialized properties

		public string IconName
		{
			// Built from Code on every read, so a Code that prints as 7 gives "armor_7".
			get { return "armor_" + Code; }
		}
		#endregion Properties

		#region Methods
		public void AddToInventory( IInventory inventory )
		{
			// Adds exactly one piece per call, so granting three pieces means three calls.
			inventory.AddArmor( this, 1 );
		}
		#endregion Methods


		#region ILoot implementation

		public string Title
		{
			get { return this.Name; }
		}
		#endregion
	}
}
