/*
 * Base class for effects on a battle kitten. It is bound to one kitten at construction, and that
 * kitten calls Filter on each stat read, UpdateTime on each tick and Execute when the effect is
 * added. As written it matches no stat, so subclasses override IsStatOfCorrectType, and optionally
 * ShouldFilter or ApplyToStat, to apply StatModifier to chosen stats. Destroy only marks the
 * effect Inactive; the kitten removes inactive effects on its next UpdateTime or received attack.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class BattleKittenEffect : IBattleKittenEffect
    {
        //PROPERTIES
        //------------------------------------------------------------------
        protected int StatModifier
        {
            get;
            set;
        }
        
        public IBattleKitten BattleKitten 
        { 
            get; 
            private set;
        }

        public bool Inactive { get; set; }
        
        /// <summary>
        /// An icon is shown only when a subclass returns a non-null prefab path.
        /// </summary>
        public bool HasIcon { get { return GetIconPrefabPath() != null; } }
        //------------------------------------------------------------------
        
        public BattleKittenEffect(IBattleKitten kitten)
        {
            BFDebug.AssertNotNull(kitten);

            this.BattleKitten = kitten;
        }
        
        //METHODS
        //------------------------------------------------------------------
        
        public virtual string GetIconPrefabPath()
        {
            return null;
        }

        public virtual void Filter(IStat stat)
        {
            BFDebug.AssertNotNull(stat);
            
            if (ShouldFilter(stat))
            {
                ApplyToStat(stat);   
            }
        }

        public virtual void UpdateTime() {}

        public virtual void Execute() {}
        
        public virtual void Destroy()
        {
            Inactive = true;

            Debug.Log("Destroying Effect: " + this.GetType());
        }
        
        //------------------------------------------------------------------
        
        //HELPER METHODS
        //------------------------------------------------------------------
        protected virtual bool IsStatOfCorrectType(IStat aStat)
        {
            return false;
        }

        protected virtual bool ShouldFilter (IStat stat)
        {
            return IsStatOfCorrectType(stat);
        }

        protected virtual void ApplyToStat(IStat stat)
        {
            stat.AddValue(StatModifier);
        }
        //------------------------------------------------------------------
    }
}
