/*
 * Holds a mission's settings from definitions: reward, number of kittens, duration, required
 * level, three positive traits and one negative trait. The reward and traits are given as codes
 * that the Def properties resolve through DefinitionsContainer. It also derives the kitten XP a
 * mission grants from its required level.
 */
using System;
using Evvoto.Framework;

namespace Evvoto.KittensTwo {
    public class MissionDef : GameEntityDef {
		
		public RewardDef RewardDef {
			get {
				return DefinitionsContainer.DefinitionWithCode<RewardDef>(Reward);
			}
		}

		public KittenTraitDef PossitiveTrait1Def {
			get {
				return DefinitionsContainer.DefinitionWithCode<KittenTraitDef>(PossitiveTrait1);
			}
		}

		public KittenTraitDef PossitiveTrait2Def {
			get {
				return DefinitionsContainer.DefinitionWithCode<KittenTraitDef>(PossitiveTrait2);
			}
		}

		public KittenTraitDef PossitiveTrait3Def {
			get {
				return DefinitionsContainer.DefinitionWithCode<KittenTraitDef>(PossitiveTrait3);
			}
		}

		public KittenTraitDef NegativeTraitDef {
			get {
				return DefinitionsContainer.DefinitionWithCode<KittenTraitDef>(NegativeTrait);
			}
		}

		#region fields in loaded definitions

		[SerializedBasicType]
		public Int32 Reward { get; private set; }

		[SerializedBasicType]
		public Int32 NumberOfKittens { get; private set; }

		[SerializedBasicType]
    	public Int32 Duration { get; private set; }

		[SerializedBasicType]
        public Int32 RequiredLevel { get; private set; }

		[SerializedBasicType]
		public Int32 PossitiveTrait1 { get; private set; }

		[SerializedBasicType]
		public Int32 PossitiveTrait2 { get; private set; }

		[SerializedBasicType]
		public Int32 PossitiveTrait3 { get; private set; }

		[SerializedBasicType]
		public Int32 NegativeTrait { get; private set; }
		
		#endregion

        /// <summary>
        /// Level 1 gets the base gain alone, and other levels add IncKittenXPGain once per level.
        /// Level 3 therefore gives base + 3 * increment, and level 2 is two increments above level
        /// 1.
        /// </summary>
        public UInt32 XPWon {
            get {
				if( RequiredLevel == 1) {
					return Constants.Missions.BaseKittenXPGain;
				}
                return (UInt32)(Constants.Missions.BaseKittenXPGain + (Constants.Missions.IncKittenXPGain * RequiredLevel));
            }
        }

    }
}
