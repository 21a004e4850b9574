/*
 * Definition record that pairs a serialized Name with an int Value, both with private setters.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class ConstantsDef : GameEntityDef
	{
		#region Serialized properties
		[SerializedBasicType]
		public string Name { get; private set; }

		[SerializedBasicType]
		public int Value { get; private set; }
		#endregion Serialized properties
	}
}
