/*
 * Scales a stat by the kitten's current energy, taken as a percentage of its maximum energy.
 */
using Evvoto.Framework;

using UnityEngine;

namespace Evvoto.KittensTwo
{
  public class EnergyBasedStatModifier : StatModifierSkillEffect
  {
    public EnergyBasedStatModifier(IBattleKitten kitten)
        : base(kitten)
    {
      BFDebug.Assert(kitten.PassiveSkill.HasParameter("multiplier"));
      BFDebug.Assert(kitten.PassiveSkill.HasParameter("level-multiplier"));
      BFDebug.Assert(kitten.PassiveSkill.HasParameter("stat-type"));
    }

    protected override void ApplyToStat(IStat stat)
    {
      var percentageOfEnergy = (this.BattleKitten.Energy * 100) / this.BattleKitten.MaxEnergy;
      // The factor is 1.0001 + percent * (Multiplier + Level * LevelMultiplier). At 50 percent
      // energy, with multiplier 0.002 and level 0, a stat of 200 becomes 220.02, which truncates
      // to 220.
      stat.Value = (uint)(stat.Value * (1.0001f + percentageOfEnergy * (this.Multiplier + this.Skill.Level * this.LevelMultiplier)));
    }
  }
}
