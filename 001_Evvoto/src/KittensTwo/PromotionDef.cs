/*
 * Describes one promotion step for a kitten: its level, the kitten code and five armor codes, each
 * resolved to a definition through DefinitionsContainer. The five armor definitions are gathered
 * once into the cached list ArmorsNeededForNextLevel.
 */
using System;
using System.Collections.Generic;
using Evvoto.Framework;


namespace Evvoto.KittensTwo
{
	public class PromotionDef : GameEntityDef
    {
        public KittenDef KittenCodeDef {
            get{
                return DefinitionsContainer.DefinitionWithCode<KittenDef>(KittenCode);
            }
        }

        public ArmorDef Armor1Def {
            get{
                return DefinitionsContainer.DefinitionWithCode<ArmorDef>(Armor1);
            }
        }

        public ArmorDef Armor2Def {
            get{
                return DefinitionsContainer.DefinitionWithCode<ArmorDef>(Armor2);
            }
        }

        public ArmorDef Armor3Def {
            get{
                return DefinitionsContainer.DefinitionWithCode<ArmorDef>(Armor3);
            }
        }

        public ArmorDef Armor4Def {
            get{
                return DefinitionsContainer.DefinitionWithCode<ArmorDef>(Armor4);
            }
        }

        public ArmorDef Armor5Def {
            get{
                return DefinitionsContainer.DefinitionWithCode<ArmorDef>(Armor5);
            }
        }

		#region fields loaded from definitions

        [SerializedBasicType]
        public Int32 Level { get; private set; }

        [SerializedBasicType]
        public Int32 KittenCode { get; private set; }

        [SerializedBasicType]
        public Int32 Armor1 { get; private set; }

        [SerializedBasicType]
        public Int32 Armor2 { get; private set; }

        [SerializedBasicType]
        public Int32 Armor3 { get; private set; }

        [SerializedBasicType]
        public Int32 Armor4 { get; private set; }

        [SerializedBasicType]
        public Int32 Armor5 { get; private set; }

        #endregion

		#region lazy init

        /// <summary>
        /// Null means the list hasn't been built yet; the getter fills it on first read.
        /// </summary>
        private List<ArmorDef> _ArmorsNeededForNextLevel = null;
		public List<ArmorDef> ArmorsNeededForNextLevel {
			get {
				// Built on first read in Armor1 to Armor5 order and reused afterwards, so every
				// read returns the same list instance and any change a caller makes to it
				// persists. It holds five entries, one per armor code, whatever each lookup
				// returns.
				if(_ArmorsNeededForNextLevel == null) {
					_ArmorsNeededForNextLevel = new List<ArmorDef>();
					_ArmorsNeededForNextLevel.Add(Armor1Def);
					_ArmorsNeededForNextLevel.Add(Armor2Def);
					_ArmorsNeededForNextLevel.Add(Armor3Def);
					_ArmorsNeededForNextLevel.Add(Armor4Def);
					_ArmorsNeededForNextLevel.Add(Armor5Def);
				}
				
				return _ArmorsNeededForNextLevel;
			}
			// Setting the list to null makes the next read rebuild it from the armor codes.
			private set {
				_ArmorsNeededForNextLevel = value;
			}
		}

		#endregion
	}
}
