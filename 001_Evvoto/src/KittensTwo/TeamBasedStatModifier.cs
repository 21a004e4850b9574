/*
 * Boosts a stat by the number of alive teammates, subtracting one from the alive count for the
 * kitten itself.
 */
using Evvoto.Framework;

using UnityEngine;

namespace Evvoto.KittensTwo
{
  public class TeamBasedStatModifier : StatModifierSkillEffect
  {
    public TeamBasedStatModifier(IBattleKitten kitten)
        : base(kitten)
    {
      BFDebug.AssertNotNull(kitten);
      BFDebug.Assert(kitten.PassiveSkill.HasParameter("multiplier"));
      BFDebug.Assert(kitten.PassiveSkill.HasParameter("level-multiplier"));
      BFDebug.Assert(kitten.PassiveSkill.HasParameter("stat-type"));
    }

    protected override void ApplyToStat(IStat stat)
    {
      var totalKittensAlive = this.BattleKitten.Team.AliveKittens.Count - 1;
      // With 4 alive, multiplier 0.05 and level 0, the factor is 1.0001 + 3 * 0.05 = 1.1501, so
      // 200 becomes 230.
      stat.Value = (uint)(stat.Value * (1.0001f + totalKittensAlive * (this.Multiplier + this.Skill.Level * this.LevelMultiplier)));
    }
  }
}
