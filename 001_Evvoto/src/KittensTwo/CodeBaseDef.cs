/*
 * Definition record holding a serialized class name with unsigned Base and Max values; no check
 * here ties Base to Max.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class CodeBaseDef : GameEntityDef
	{
		#region Properties
		#region Serialized properties
		[SerializedBasicType]
		public string ClassName { get; private set; }

		[SerializedBasicType]
		public uint Base { get; private set; }

		[SerializedBasicType]
		public uint Max { get; private set; }
		#endregion Serialized properties
		#endregion Properties
	}
}
