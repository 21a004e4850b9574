/*
 * Base passive effect that multiplies one kind of stat by a level-scaled factor read from skill
 * parameters. Subclasses limit when it applies by overriding ShouldFilter, or change the math by
 * overriding ApplyToStat.
 */
using Evvoto.Framework;

using UnityEngine;

namespace Evvoto.KittensTwo
{
  public class StatModifierSkillEffect : BattleKittenSkillEffect
  {
    public StatModifierSkillEffect(IBattleKitten kitten)
        : base(kitten)
    {
      this.Multiplier = this.Skill.GetParameter<float>("multiplier");

      this.StatTypeName = this.Skill.GetParameter<string>("stat-type");
      if (this.Skill.HasParameter("level-multiplier"))
      {
        // Without a level-multiplier parameter, LevelMultiplier stays 0, so the factor ignores the
        // level.
        this.LevelMultiplier = Constants.SkillEffectParameters.SkillConst * this.Skill.GetParameter<float>("level-multiplier");
      }

      if (this.StatTypeName == null)
      {
        Debug.LogError("The stat type name is null for skill: " + this.Skill.Code);
        BFDebug.AssertNotNull(false, "The stat type name is null for skill: " + this.Skill.Code);
      }
    }

    protected float Multiplier { get; set; }

    string StatTypeName { get; set; }

    protected float LevelMultiplier { get; set; }

    string _NormalizedStatTypeName;

    string NormalizedStatTypeName
    {
      get
      {
        if (this._NormalizedStatTypeName == null)
        {
          this._NormalizedStatTypeName = this.StatTypeName.ToTitleCase(new[] { "-" });
        }
        return this._NormalizedStatTypeName;
      }
    }

    /// <summary>
    /// "all-attacks" and "all-defenses" each match two stat types. Any other name must, once
    /// converted, equal the StatType's enum name exactly.
    /// </summary>
    protected override bool IsStatOfCorrectType(IStat aStat)
    {
      if (this.StatTypeName.Equals("all-attacks"))
      {
        return aStat.StatType == StatType.MagicalAttack || aStat.StatType == StatType.PhysicalAttack;
      }

      if (this.StatTypeName.Equals("all-defenses"))
      {
        return aStat.StatType == StatType.MagicalDefense || aStat.StatType == StatType.PhysicalDefense;
      }

      return aStat.StatType.ToString().Equals(this.NormalizedStatTypeName);
    }

    protected override void ApplyToStat(IStat stat)
    {
      // The stat is multiplied by Multiplier + Level * LevelMultiplier; 100 at multiplier 1.2,
      // level 2 and LevelMultiplier 0.05 becomes 130, with any fraction truncated.
      stat.Value = (uint)(stat.Value * (this.Multiplier + this.Skill.Level * this.LevelMultiplier));
    }
  }
}
