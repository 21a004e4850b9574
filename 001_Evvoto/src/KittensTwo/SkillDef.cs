/*
 * Holds a skill's loaded settings: a descriptor name, a battle effect type name and a free-form
 * parameter map whose values are typed as object.
 */
using System;
using System.Collections.Generic;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class SkillDef: GameEntityDef
    {
		#region read from def file

        [SerializedBasicType]
        public String DescriptorName { get; private set; }

        [SerializedBasicType]
        public String BattleEffectTypeName { get; private set; }

        [SerializedBasicType]
        public Dictionary<String, object> Parameters { get; private set; }

		#endregion
	}
}
