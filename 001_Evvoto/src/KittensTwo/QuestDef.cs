/*
 * Defines a quest whose goal is a single entry in Condition: the key names what to count and the
 * value is the target. CompletedQttyFor reads progress live from the hero and the world and
 * compares it with that target. The description is a localized template filled in with the target.
 * Every member that needs the goal finds its key through ConditionKey.
 */
using System;
using System.Collections.Generic;
using Evvoto.Framework;

namespace Evvoto.KittensTwo {
    public class QuestDef : GameEntityDef {
        public RewardDef RewardDef {
            get{
				return DefinitionsContainer.DefinitionWithCode<RewardDef>(Reward);
            }
        }

		#region properties loaded from definitions

        [SerializedBasicType]
        public String Name { get; private set; }

        [SerializedBasicType]
        public Int32 Reward { get; private set; }

        [SerializedBasicType]
        public Dictionary<string, System.Int32> Condition { get; private set; }

		[SerializedBasicType]
		public Boolean Daily { get; private set; }
		

		#endregion

        public string QuestDescription {
            get{
                string key = ConditionKey;
                // With Condition {"WinBattles": 5}, this looks up the "WinBattlesDesc" text and
                // formats it with 5.
                int requiredQtty = Condition[key];
                string translatedQuestDescription = Language.Get(key + "Desc");
                return string.Format(translatedQuestDescription, requiredQtty);
            }
        }

        public int RequiredQtty {
            get{
                return Condition[ConditionKey];
            }
        }

        /// <summary>
        /// Complete once progress reaches or passes the target.
        /// </summary>
        public Boolean CompletedFor( IHero hero, IWorld world ) {
            return CompletedQttyFor(hero, world) >= RequiredQtty;
        }

        public int CompletedQttyFor( IHero hero, IWorld world ) {
            string key = ConditionKey;

            // Each key maps to one counter. The silver and gold keys count kittens above promotion
            // levels 5 and 10, the rarity keys count kittens above evolution levels 1 to 5, and
            // UpgradeToCommon counts every unlocked kitten. Example: {"UpgradeToRare": 3} with
            // evolution levels 1, 3 and 4 gives 2, so the quest isn't complete.
            if( key.Equals("DefeatedNode") ) {
                return world.LocationsCount;
            } else if( key.Equals("EarnStars") ) {
                return world.StarsCount;
            } else if( key.Equals("UpgradeToSilver") ) {
                return hero.UnlockedKittens.FindAll( k => k.PromotionLevel > 5 ).Count;
            } else if( key.Equals("UpgradeToGold") ) {
                return hero.UnlockedKittens.FindAll( k => k.PromotionLevel > 10 ).Count;
            } else if( key.Equals("UpgradeToCommon") ) {
                return hero.UnlockedKittens.Count;
            } else if( key.Equals("UpgradeToUncommon") ) {
				return hero.UnlockedKittens.FindAll( k => k.EvolutionLevel > 1 ).Count;
			} else if( key.Equals("UpgradeToRare") ) {
				return hero.UnlockedKittens.FindAll( k => k.EvolutionLevel > 2 ).Count;
			} else if( key.Equals("UpgradeToEpic") ) {
				return hero.UnlockedKittens.FindAll( k => k.EvolutionLevel > 3 ).Count;
			} else if( key.Equals("UpgradeToLegendary") ) {
				return hero.UnlockedKittens.FindAll( k => k.EvolutionLevel > 4 ).Count;
			} else if( key.Equals("UpgradeToMythical") ) {
				return hero.UnlockedKittens.FindAll( k => k.EvolutionLevel > 5 ).Count;
			} else if( key.Equals("WinBattles") ) {
                return (int)hero.BattlesWonThisDay;
			} else if( key.Equals("CompleteMissionsDaily") ) {
				return (int)hero.MissionsCompletedThisDay;
			} else if( key.Equals("CompleteMissions") ) {
				return (int)hero.MissionsCompleted;
			} else if( key.Equals("ReachPlayerLevel") ) {
				return (int)hero.Level;
			}
			else {
				// An unknown key asserts and reports 0 progress.
				BFDebug.Assert( false );
				return 0;
			}
		}

        private string ConditionKey {
            get {
                // Takes the first key the dictionary enumerates, so Condition should hold exactly
                // one entry; with several entries, the key used depends on enumeration order.
                Dictionary<string, System.Int32>.KeyCollection.Enumerator enumerator = Condition.Keys.GetEnumerator();
                enumerator.MoveNext();
                return enumerator.Current;
            }
        }
    }
}
