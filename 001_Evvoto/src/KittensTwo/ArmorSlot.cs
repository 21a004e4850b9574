/*
 * Pairs an armor with a numeric slot; the armor is serialized as an association and the slot as a
 * basic value.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class ArmorSlot : IArmorSlot
	{
		public ArmorSlot ()
		{
		}
		public ArmorSlot (IArmor armor, uint slot)
		{
			Armor = armor;
			Slot = slot;
		}

		#region IArmorSlot

		[SerializedAssociation]
		public IArmor Armor { get; set;}

		[SerializedBasicType]
		public uint Slot { get; set; }
	}

	#endregion
}
