/*
 * Holds one kitten's definition as loaded from definition data, with its skills and traits stored
 * as integer codes. The skill and trait codes are turned into definitions through
 * DefinitionsContainer each time the matching property is read. Rarity drives the display color,
 * the frame sprite name and both unlock costs, and the four stats decide the main stat. As ILoot,
 * adding this kitten to an inventory adds one treat for it.
 */
using System;
using Evvoto.Framework;
using Evvoto.KittensTwo;
using UnityEngine;

namespace Evvoto.KittensTwo {
    public class KittenDef : GameEntityDef, ILoot {
        

        /// <summary>
        /// Each Def property looks its code up in DefinitionsContainer on every read; nothing is
        /// cached here.
        /// </summary>
        public SkillDef PassiveSkillDef {
            get {
                return DefinitionsContainer.DefinitionWithCode<SkillDef>(PassiveSkill);
            }
        }

        public SkillDef SecondaryAttackSkillDef {
            get {
                return DefinitionsContainer.DefinitionWithCode<SkillDef>(SecondaryAttackSkill);
            }
        }

        public SkillDef UltimateAttackSkillDef {
            get {
                return DefinitionsContainer.DefinitionWithCode<SkillDef>(UltimateAttackSkill);
            }
        }

        public KittenTraitDef Trait1Def {
            get {
                return DefinitionsContainer.DefinitionWithCode<KittenTraitDef>(Trait1);
            }
        }

        public KittenTraitDef Trait2Def {
            get {
                return DefinitionsContainer.DefinitionWithCode<KittenTraitDef>(Trait2);
            }
        }

		#region properties read from loaded definitions

        /// <summary>
        /// Properties tagged with this attribute are filled from the loaded definition data; their
        /// setters are private, so outside code can't change them after loading.
        /// </summary>
        [SerializedBasicTypeAttribute]
        public String Breed { get; private set; }
        [SerializedBasicTypeAttribute]
        public String Name { get; private set; }
        [SerializedBasicTypeAttribute]
        public Int32 Rarity { get; private set; }
        [SerializedBasicTypeAttribute]
        public Single Strength { get; private set; }
        [SerializedBasicTypeAttribute]
        public Single Intellect { get; private set; }
        [SerializedBasicTypeAttribute]
        public Single Fortitude { get; private set; }
        [SerializedBasicTypeAttribute]
        public Single Agility { get; private set; }
        [SerializedBasicTypeAttribute]
        public UInt32 MaxEnergy { get; private set; }
        [SerializedBasicTypeAttribute]
        public Int32 SpecialCooldown { get; private set; }
        [SerializedBasicTypeAttribute]
        public String Where { get; private set; }
        /// <summary>
        /// PassiveSkill through Trait2 hold definition codes, not objects; the Def properties above
        /// resolve them.
        /// </summary>
        [SerializedBasicTypeAttribute]
        public Int32 PassiveSkill { get; private set; }
        [SerializedBasicTypeAttribute]
        public Int32 SecondaryAttackSkill { get; private set; }
        [SerializedBasicTypeAttribute]
        public Int32 UltimateAttackSkill { get; private set; }
        [SerializedBasicTypeAttribute]
        public Int32 Trait1 { get; private set; }
        [SerializedBasicTypeAttribute]
        public Int32 Trait2 { get; private set; }
        [SerializedBasicTypeAttribute]
        public Single DropRate { get; private set; }
        [SerializedBasicTypeAttribute]
        public Boolean Isnpc { get; private set; }

        #endregion

        /// <summary>
        /// Rarities 1 to 6 each map to their own color, and any other value, including 0, falls
        /// back to the rarity 1 color. Keep this switch in step with RarityFrameName.
        /// </summary>
        public Color32 RarityColor {
            get {
                switch(Rarity) {
                case 1:
                    return new Color32 (10, 207, 0, 255);
                case 2:
                    return new Color32 (0, 171, 255, 255);
				case 3:
					return new Color32( 203, 56, 255, 255 );
                case 4:
                    return new Color32 (255, 0, 0, 255);
                case 5:
                    return new Color32 (255, 238, 0, 255);
                case 6:
                    return new Color32 (133, 239, 255, 255);

				default:
					return new Color32 (10, 207, 0, 255);
                }
            }
        }


        /// <summary>
        /// Uses the same rarity mapping as RarityColor to pick a sprite name, and values outside 1
        /// to 6 reuse the rarity 1 frame.
        /// </summary>
        public String RarityFrameName {
            get {
                switch(Rarity) {
                case 1:
                    return "bk_panel_square_green";
                case 2:
                    return "bk_panel_square_blue";
                case 3:
                    return "bk_panel_square_purple";
                case 4:
                    return "bk_panel_square_red";
                case 5:
                    return "bk_panel_square_yellow";
                case 6:  
                    return "bk_panel_square_teal";

                default:
                    return "bk_panel_square_green";
                }
            }
        }

        /// <summary>
        /// Builds the icon name from Code, padded to at least two digits: Code 7 gives "kitten_07"
        /// and Code 112 gives "kitten_112". Codes 1001, 1002 and 1003 borrow the icons of 30, 24
        /// and 9, so Code 1001 gives "kitten_30".
        /// </summary>
        public String IconName {
            get {
                int iconCode = Code;
                if(iconCode == 1001) {
                    iconCode = 30;
                } else if(iconCode == 1002) {
                    iconCode = 24;
                } else if(iconCode == 1003) {
                    iconCode = 9;
                }

				return "kitten_" + iconCode.ToString( "00" );
            }
        }

        /// <summary>
        /// Fixed at 0 for every kitten.
        /// </summary>
        public UInt32 RequiredLevel {
            get {
                return 0 ;
            }
        }

        /// <summary>
        /// Adding this kitten as loot calls AddTreatsForKitten with a count of 1.
        /// </summary>
        public void AddToInventory(IInventory inventory) {
			inventory.AddTreatsForKitten( this, 1 );
        }

        public String Title {
            get { return Name; }
        }

        /// <summary>
        /// The cost doubles with each rarity step: 300 times 2^(Rarity-1), truncated, plus
        /// UnlockBaseCost. Rarity 1 gives 300 plus the base, and rarity 3 gives 4 * 300 = 1200 plus
        /// the base. Rarity 0 still gives 150 plus the base, because the exponent becomes -1.
        /// </summary>
        public UInt32 CoinsForUnlock {
            get {
                return (UInt32)(((Mathf.Pow(2f, (Rarity - 1))) + 0.00000001f) * 300) + Constants.Kitten.UnlockBaseCost;
            }
        }

        /// <summary>
        /// IsCommon, IsRare and IsEpic each test one exact rarity (1, 2 and 3); rarities 4 to 6
        /// have no flag here.
        /// </summary>
        public Boolean IsCommon
        { 
            get { 
                return Rarity == 1;
            }
        }

        public Boolean IsRare
        { 
            get { 
                return Rarity == 2;
            }
        }

        public Boolean IsEpic
        { 
            get { 
                return Rarity == 3;
            }
        }

        /// <summary>
        /// The treat cost rises with rarity from 10 to 360, and a rarity outside 1 to 6 returns 0.
        /// </summary>
        public UInt32 TreatsForUnlock {
            get {
                switch (Rarity)
                {
                case 1:
                    return 10;
                case 2:
                    return 30;
                case 3:
                    return 60;
                case 4:
                    return 110;
                case 5:
                    return 210;
                case 6:
                    return 360;
                default:
                    return 0;
                }
            }
        }

		/// <summary>
		/// Returns the stat that is strictly greater than all three others, tested as Agility, then
		/// Fortitude, then Strength. Intellect is the fallback, so any tie for the highest value
		/// also yields Intellect. Example: Strength 8, Agility 8 and Intellect 2 give Intellect.
		/// </summary>
		public KittenStat MainStat {
			get {
			
			if( Agility > Fortitude &&
				Agility > Strength &&
				Agility > Intellect )
			{
				return KittenStat.Agility;
			}

			if( Fortitude > Agility &&
				Fortitude > Strength &&
				Fortitude > Intellect )
			{
				return KittenStat.Fortitude;
			}

			if( Strength > Agility &&
				Strength > Fortitude &&
				Strength > Intellect )
			{
				return KittenStat.Strength;
			}

			return KittenStat.Intellect;

			}
		}
	}
}
