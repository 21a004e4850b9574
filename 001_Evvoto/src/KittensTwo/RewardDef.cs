/*
 * Plain reward data from definitions: coin, catnip and energy amounts, plus Drops, a list of item
 * codes that locations use as loot and that regions scan for treat codes.
 */
using System;
using System.Collections.Generic;
using Evvoto.Framework;
using Evvoto.KittensTwo;
using UnityEngine;

namespace Evvoto.KittensTwo {
    public class RewardDef : GameEntityDef {

		#region properties read from loaded definitions

		[SerializedBasicType]
		public UInt32 Coins { get; private set; }
		[SerializedBasicType]
		public UInt32 Catnip { get; private set; }
		[SerializedBasicType]
		public UInt32 Energy { get; private set; }

		[SerializedBasicType]
		public List<UInt32> Drops {get; private set;}

		#endregion
	}
}
