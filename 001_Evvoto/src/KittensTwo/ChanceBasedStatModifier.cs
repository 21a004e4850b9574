/*
 * Adds a random gate to the stat modifier, so a stat changes only when a roll passes the skill's
 * "chance" parameter and the base type check also passes.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
  public class ChanceBasedStatModifier : StatModifierSkillEffect
  {
    public ChanceBasedStatModifier(IBattleKitten kitten)
        : base(kitten)
    {
      this.Chance = this.Skill.GetParameter<float>("chance");
      BFDebug.Assert(this.Chance >= 0 && this.Chance <= 1);
    }

    float Chance { get; set; }

    protected override bool ShouldFilter(IStat stat)
    {
      // Unity's integer Random.Range excludes 100, so the roll is 0 to 99; a chance of 0.3 passes
      // on rolls up to 30.
      var shouldActivate = Random.Range(0, 100) <= this.Chance * 100;
      return shouldActivate && base.ShouldFilter(stat);
    }
  }
}
