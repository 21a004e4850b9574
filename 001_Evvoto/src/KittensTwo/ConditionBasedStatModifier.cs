/*
 * Gates the stat modifier on the kitten's current energy or hit points. The constructor parses the
 * optional "condition" parameter into a variable, a comparer and a threshold. ShouldFilter then
 * needs both the base check and the condition test to pass. With no condition parameter, the test
 * always passes.
 */
using System.Collections.Generic;

using Evvoto.Framework;

using UnityEngine;

namespace Evvoto.KittensTwo
{
  public class ConditionBasedStatModifier : StatModifierSkillEffect
  {
    public ConditionBasedStatModifier(IBattleKitten kitten)
        : base(kitten)
    {
      this.GetCondition();
      // The condition is either absent, with no variable and a threshold of 0, or complete with a
      // positive threshold.
      BFDebug.Assert(this.ConditionVariable == null && this.ConditionThreshold == 0 || this.ConditionVariable != null && this.ConditionThreshold > 0, "wrong conditions: var [" + this.ConditionVariable + "] thres[" + this.ConditionThreshold + "]");
    }

    float ConditionThreshold { get; set; }

    string ConditionVariable { get; set; }

    string Comparer { get; set; }

    void GetCondition()
    {
      if (this.Skill.HasParameter("condition"))
      {
        var conditionString = this.Skill.GetParameter<string>("condition").Trim();
        if (conditionString != null && !conditionString.Equals(string.Empty))
        {
          // Splitting on a single space means the text must be exactly three tokens, such as "hp <
          // 0.5"; doubled spaces produce empty parts and fail the length assert.
          var condArray = conditionString.Split(new[] { " " }, System.StringSplitOptions.None);

          BFDebug.Assert(condArray.Length == 3, "conditions parts are " + condArray.Length + " instead of 3");

          this.ConditionVariable = condArray[0].RemoveWhiteSpaces();
          BFDebug.Assert(new List<string> { "energy", "hp" }.Contains(this.ConditionVariable));

          this.Comparer = condArray[1].RemoveWhiteSpaces();
          BFDebug.Assert(new List<string> { ">", "<", "=", ">=", "<=" }.Contains(this.Comparer));

          // float.Parse uses the invariant culture and throws on malformed text.
          this.ConditionThreshold = float.Parse(condArray[2].RemoveWhiteSpaces(), System.Globalization.CultureInfo.InvariantCulture);
          BFDebug.Assert(this.ConditionThreshold > 0);
        }
      }
    }

    /// <summary>
    /// Compares the current value with threshold times maximum, so the threshold is a fraction. For
    /// "hp &lt; 0.5", a kitten at 40 of 100 HP gives 40 &lt; 50, which is true. A variable other
    /// than energy or hp leaves both values at 0, and an unknown comparer falls through to true.
    /// </summary>
    protected virtual bool IsKittenAndSkillReadyToFilterStat(IStat aStat)
    {
      if (this.ConditionVariable != null)
      {
        var condVal = 0f;
        var condThresVal = 0f;
        if (this.ConditionVariable.Equals("energy"))
        {
          condVal = this.BattleKitten.Energy;
          condThresVal = this.BattleKitten.MaxEnergy * this.ConditionThreshold;
        }
        else if (this.ConditionVariable.Equals("hp"))
        {
          condVal = this.BattleKitten.HitPoints;
          condThresVal = this.BattleKitten.TotalHitPoints * this.ConditionThreshold;
        }

        if (this.Comparer.Equals(">"))
        {
          return condVal > condThresVal;
        }
        if (this.Comparer.Equals("<"))
        {
          return condVal < condThresVal;
        }
        if (this.Comparer.Equals("="))
        {
          return condVal == condThresVal;
        }
        if (this.Comparer.Equals(">="))
        {
          return condVal >= condThresVal;
        }
        if (this.Comparer.Equals("<="))
        {
          return condVal <= condThresVal;
        }
      }
      return true;
    }

    protected override bool ShouldFilter(IStat aStat)
    {
      BFDebug.AssertNotNull(aStat);
      // The base check runs first, so the condition is evaluated only for stats of the right type.
      return base.ShouldFilter(aStat) && this.IsKittenAndSkillReadyToFilterStat(aStat);
    }
  }
}
