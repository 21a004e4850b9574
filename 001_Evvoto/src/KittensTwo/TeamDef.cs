/*
 * Describes an enemy team of up to four kitten slots, each given as a kitten code with a level, a
 * rarity and an affection. Each slot is turned lazily into an Enemy built from those four values
 * and then cached, and a code of zero or below leaves the slot empty. Enemies collects the filled
 * slots in slot order, and IsKittenInFront treats slots 3 and 4 as the front.
 */
using System;
using System.Collections.Generic;
using Evvoto.Framework;
using UnityEngine;
using System.Linq;

namespace Evvoto.KittensTwo
{
	public class TeamDef : GameEntityDef {
		public KittenDef Kitten1CodeDef {
			get {
				return DefinitionsContainer.DefinitionWithCode<KittenDef>(Kitten1Code);
			}
		}
		public KittenDef Kitten2CodeDef {
			get {
				return DefinitionsContainer.DefinitionWithCode<KittenDef>(Kitten2Code);
			}
		}
		public KittenDef Kitten3CodeDef {
			get {
				return DefinitionsContainer.DefinitionWithCode<KittenDef>(Kitten3Code);
			}
		}
		public KittenDef Kitten4CodeDef {
			get {
				return DefinitionsContainer.DefinitionWithCode<KittenDef>(Kitten4Code);
			}
		}
		
		#region fields read from loaded definitions
		
		/// <summary>
		/// Slot fields come in groups of four per kitten, and a code of zero or below marks the
		/// slot as empty.
		/// </summary>
		[SerializedBasicType]
		public Int32 Kitten1Code { get; private set; }
		[SerializedBasicType]
		public UInt32 Kitten1Level { get; private set; }
		[SerializedBasicType]
		public UInt32 Kitten1Rarity { get; private set; }
		[SerializedBasicType]
		public UInt32 Kitten1Affection { get; private set; }
		
		[SerializedBasicType]
		public Int32 Kitten2Code { get; private set; }
		[SerializedBasicType]
		public UInt32 Kitten2Level { get; private set; }
		[SerializedBasicType]
		public UInt32 Kitten2Rarity { get; private set; }
		[SerializedBasicType]
		public UInt32 Kitten2Affection { get; private set; }


		[SerializedBasicType]
		public Int32 Kitten3Code { get; private set; }
		[SerializedBasicType]
		public UInt32 Kitten3Level { get; private set; }
		[SerializedBasicType]
		public UInt32 Kitten3Rarity { get; private set; }
		[SerializedBasicType]
		public UInt32 Kitten3Affection { get; private set; }

		[SerializedBasicType]
		public Int32 Kitten4Code { get; private set; }
		[SerializedBasicType]
		public UInt32 Kitten4Level { get; private set; }
		[SerializedBasicType]
		public UInt32 Kitten4Rarity { get; private set; }
		[SerializedBasicType]
		public UInt32 Kitten4Affection { get; private set; }
		
		#endregion

        /// <summary>
        /// Cached Enemy for slot 1; it stays null while Kitten1Code is not positive.
        /// </summary>
        private IKittenInfo _Enemy1 = null;

        public IKittenInfo Enemy1 {
            get {
                // Built once on first read and then reused, so repeated reads return the same
                // instance; IsKittenInFront relies on that identity.
                if(_Enemy1 == null && Kitten1Code > 0) {
                    _Enemy1 = new Enemy(Kitten1CodeDef, Kitten1Level, Kitten1Rarity, Kitten1Affection);
                }
                return _Enemy1;
            }
            private set {
                _Enemy1 = value;
            }
        }

        private IKittenInfo _Enemy2 = null;

        public IKittenInfo Enemy2 {
            get {
                if(_Enemy2 == null && Kitten2Code > 0) {
                    _Enemy2 = new Enemy(Kitten2CodeDef, Kitten2Level, Kitten2Rarity, Kitten2Affection);
                }
                return _Enemy2;
            }
            private set {
                _Enemy2 = value;
            }
        }
        
        private IKittenInfo _Enemy3 = null;
        
        public IKittenInfo Enemy3 {
            get {
                if(_Enemy3 == null && Kitten3Code > 0) {
                    _Enemy3 = new Enemy(Kitten3CodeDef, Kitten3Level, Kitten3Rarity, Kitten3Affection);
                }
                return _Enemy3;
            }
            private set {
                _Enemy3 = value;
            }
        }

        private IKittenInfo _Enemy4 = null;
        
        public IKittenInfo Enemy4 {
            get {
                if(_Enemy4 == null && Kitten4Code > 0) {
                    _Enemy4 = new Enemy(Kitten4CodeDef, Kitten4Level, Kitten4Rarity, Kitten4Affection);
                }
                return _Enemy4;
            }
            private set {
                _Enemy4 = value;
            }
        }
        
        /// <summary>
        /// Builds a new list on each read, skipping empty slots but keeping slot order. Codes 5, 0,
        /// 7 and 9 yield the enemies from slots 1, 3 and 4. A team with every slot empty trips the
        /// assert.
        /// </summary>
        public List<IKittenInfo> Enemies{ 
            get {
                List<IKittenInfo> result = new List<IKittenInfo>();

                if(Enemy1 != null) { 
                    result.Add(Enemy1); 
                }
                if(Enemy2 != null) { 
                    result.Add(Enemy2);
                }
                if(Enemy3 != null) { 
                    result.Add(Enemy3);
                }
                if(Enemy4 != null) { 
                    result.Add(Enemy4);
                }
                
                BFDebug.Assert(result.Count > 0);
                
                return result;
            }
        }

		/// <summary>
		/// Compares by reference against the cached slot 3 and slot 4 enemies, so only instances
		/// obtained from this team match. A null argument matches when either of those slots is
		/// empty.
		/// </summary>
		public Boolean IsKittenInFront( IKittenInfo k ) {
			return k == Enemy3 || k == Enemy4;
		}
	}
}
