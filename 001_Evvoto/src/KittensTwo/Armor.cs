/*
 * Turns an armor definition into stat bonuses. Filter takes one IStat, switches on its StatType
 * and passes the definition's matching value to AddValue, and leaves stat types without a case
 * untouched.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public class Armor : GameEntity<ArmorDef>, IArmor
    {
        public void Filter(IStat stat)
        {
            BFDebug.AssertNotNull(stat);
            // HpRegeneration reads HPRegen and EnergyRegeneration reads EnergyRegen. Every other
            // case reads the definition field of the same name.
            switch (stat.StatType)
            {
                case StatType.HitPoints: stat.AddValue(Definition.HitPoints); break;
                case StatType.PhysicalAttack: stat.AddValue(Definition.PhysicalAttack); break;
                case StatType.MagicalAttack: stat.AddValue(Definition.MagicalAttack); break;
                case StatType.PhysicalDefense: stat.AddValue(Definition.PhysicalDefense); break;
                case StatType.MagicalDefense: stat.AddValue(Definition.MagicalDefense); break;
                case StatType.HpRegeneration: stat.AddValue(Definition.HPRegen); break;
                case StatType.EnergyRegeneration: stat.AddValue(Definition.EnergyRegen); break;
                case StatType.LifeStealing: stat.AddValue(Definition.LifeStealing); break;
                case StatType.CriticalDamage: stat.AddValue(Definition.CriticalDamage); break;
                case StatType.CriticalChance: stat.AddValue(Definition.CriticalChance); break;
            }
        }
    }
}
