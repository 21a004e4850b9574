/*
 * Definition record whose only added data is a serialized Name string on top of GameEntityDef.
 */
using UnityEngine;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class BattleLogicDef : GameEntityDef
	{
		#region Properties
		#region Serialized properties
		[SerializedBasicType]
		public string Name { get; private set; }
		#endregion Serialized properties
		#endregion Properties
	}
}
