/*
 * Shows the attack multiplier as a percentage in a localized description, so 0.35 becomes "35.00"
 * in green. Unlike the added-percentage form, nothing is subtracted first.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
  public class PercentageSkillDescriptor : ISkillDescriptor
  {
    public PercentageSkillDescriptor()
    {
    }

    public string Describe(ISkill skill, IKitten kitten)
    {
      BFDebug.AssertNotNull(skill);
      BFDebug.NotUsed(kitten);

      var format = Language.Get("SkillDescriptionFormat_" + skill.Definition.Code);
      var multiplierText = "<color=#008000ff>" + (skill.AttackMultiplier * 100).ToString("0.00") + "</color>";
      return string.Format(format, multiplierText);
    }
  }
}
